namespace MelneTor.Screens
{
    /// <summary>
    /// Batch quantity entry for a production order component issue.
    /// </summary>
    public interface IIssueForProductionQuantitiesBatchScreen : IQuantitiesBatchBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
