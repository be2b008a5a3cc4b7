namespace MelneTor.Screens
{
    /// <summary>
    /// Serial quantity entry for a production order component issue.
    /// </summary>
    public interface IIssueForProductionQuantitiesSerialScreen : IQuantitiesSerialBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
