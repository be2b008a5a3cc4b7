/*
 * Defines a screen that lists printers and can move focus to one given Printer.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IPrinterSelectionScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void FillPrinterLines(List<Printer> printers);
        void FocusOnPrinter(Printer printer);
    }
}
