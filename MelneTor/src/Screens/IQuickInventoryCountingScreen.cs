namespace MelneTor.Screens
{
    /// <summary>
    /// Search screen for counting documents of the quick counting flow.
    /// </summary>
    public interface IQuickInventoryCountingScreen : IInventoryCountingScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
