/*
 * Contract for the AP reserve invoice lines screen used in goods receipt. It fills lines with
 * uomChanged and decoded flags, filters or selects by item code, and shows item, document,
 * quantity, unit and bin location. It also toggles bin location input and printing. Focused rows
 * are tracked by line number rather than by item.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IGoodsReceiptPOAPReserveInvoiceLinesScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void FillReserveInvoiceLines(List<APReserveInvoiceLine> lines, bool uomChanged, bool decoded);
        void SelectOrFilterByItemCode(string filterByItemCode, List<APReserveInvoiceLine> reserveInvoiceLines);
        void SetItemText(string itemText);
        void SetPurchaseDocumentText(string reserveInvoice);
        void SetQuantity(decimal quantity);
        void SetUoMText(string uomName);
        void SetBinLocation(string binLocation);
        void ClearFilter();
        void ClearItem();
        void ClearBinLocation();
        void FocusOnItem();
        void FocusOnQuantity();
        void FocusOnBinLocation();
        void EnableBinLocation();
        void DisableBinLocation();
        void EnablePrintButton();
        void DisablePrintButton();
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
    }
}
