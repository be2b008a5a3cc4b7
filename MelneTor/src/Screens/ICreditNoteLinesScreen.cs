/*
 * Contract for the credit note lines screen. It fills invoice lines with uomChanged and decoded
 * flags, filters or selects by item code, shows item, invoice, quantity and unit, and toggles
 * printing. Focused rows are read and restored by line number.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface ICreditNoteLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
        void FillInvoiceLines(List<ARInvoiceLine> lines, bool uomChanged, bool decoded);
        void SelectOrFilterByItemCode(string filterByItemCode, List<ARInvoiceLine> invoiceLines);
        void SetItemText(string itemText);
		void SetInvoiceText(string invoice);
		void SetQuantity(decimal quantity);
		void SetUoMText(string uomName);
		void ClearFilter();
		void ClearItem();
		void FocusOnItem();
        void FocusOnQuantity();
        void DisablePrintButton();
        void EnablePrintButton();
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
	}
}
