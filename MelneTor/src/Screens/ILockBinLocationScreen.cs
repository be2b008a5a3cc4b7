/*
 * Contract for a bin location lock screen that shows the locked state or clears itself.
 */
namespace MelneTor.Screens
{
    public interface ILockBinLocationScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void UpdateScreen(bool locked);
        void ClearScreen();
    }
}
