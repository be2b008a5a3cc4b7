/*
 * Defines the location label printing screen: a printer, an info text, a copies count and a bin
 * code mask that callers read back.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IPrintLocationLabelsScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void FillPrinter(Printer printer);
        void SetTextInfo(string infoText);
        void ResetCopies();
        void ClearBinCodeMask();

        void FocusOnCopies();

        /// <summary>
        /// This returns the mask text, and ClearBinCodeMask empties it.
        /// </summary>
        string GetBinCodeMask();
    }
}
