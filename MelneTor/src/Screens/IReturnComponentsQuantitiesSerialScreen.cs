namespace MelneTor.Screens
{
    /// <summary>
    /// Serial quantity entry for a component returned from production.
    /// </summary>
    public interface IReturnComponentsQuantitiesSerialScreen : IIssueForProductionQuantitiesSerialScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
