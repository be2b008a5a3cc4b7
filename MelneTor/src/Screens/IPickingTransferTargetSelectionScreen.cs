/*
 * Defines a screen with one warehouse/bin location field that can be cleared, focused and set.
 */
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{

    public interface IPickingTransferTargetSelectionScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void ClearWHBinLocation();
        void FocusOnWHBinLocation();
        void SetWHBinLocation(string locationText);
    }
}
