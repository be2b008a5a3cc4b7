/*
 * Declares a control contract for triggering its CFL click and reporting whether its CFL button is
 * enabled.
 */
namespace BXMobileClientFramework.Controls
{
    public interface IRemoteTextBox {
        void PerformCFLClick();
        bool CFLButtonEnabled { get; }
    }
}
