/*
 * Base contract for the app's screens: an attached EventsBase handler, closing, returning to
 * login, focus and cursor control, and resetting default values. ReceiptByProductsEvents casts its
 * Screen to this type to set the wait cursor.
 */
using AppLogicBaseCustomization;
using MelneTor.Events;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ILMSScreen : IMScreenCustomizationServices
    {
        EventsBase AppLogicEventHandler { get; set; }
        void CloseScreen();
        void GoBackToLoginScreen();
        void FocusOnFirstEmptyControl();
        bool IsFocusingEnabled { get; set; }
        void SetCursorToDefault();
        void SetCursorToWait();
        void SetDefaultValidValue();
    }
}
