namespace MelneTor.Screens
{
    /// <summary>
    /// Normal (no batch or serial) quantity entry for a goods issue line.
    /// </summary>
    public interface IGoodsIssueQuantitiesNormalScreen : IQuantitiesNormalBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
