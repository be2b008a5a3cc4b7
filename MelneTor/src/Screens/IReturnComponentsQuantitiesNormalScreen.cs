namespace MelneTor.Screens
{
    /// <summary>
    /// Normal (no batch or serial) quantity entry for a component returned from production.
    /// </summary>
    public interface IReturnComponentsQuantitiesNormalScreen : IIssueForProductionQuantitiesNormalScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
