namespace MelneTor.Screens
{
    /// <summary>
    /// Batch quantity entry for a component returned from production.
    /// </summary>
    public interface IReturnComponentsQuantitiesBatchScreen : IIssueForProductionQuantitiesBatchScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
