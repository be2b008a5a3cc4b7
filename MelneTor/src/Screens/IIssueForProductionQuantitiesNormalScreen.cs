namespace MelneTor.Screens
{
    /// <summary>
    /// Normal (no batch or serial) quantity entry for a production order component issue.
    /// </summary>
    public interface IIssueForProductionQuantitiesNormalScreen : IQuantitiesNormalBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
