namespace MelneTor.Screens
{
    /// <summary>
    /// Serial quantity entry for a goods issue line.
    /// </summary>
    public interface IGoodsIssueQuantitiesSerialScreen : IQuantitiesSerialBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
