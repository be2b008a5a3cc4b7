namespace MelneTor.Screens
{
    /// <summary>
    /// Batch quantity entry for a goods issue line.
    /// </summary>
    public interface IGoodsIssueQuantitiesBatchScreen : IQuantitiesBatchBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
