/*
 * Defines the A/R reserve invoice lines screen for sales issue. It lists lines, filters them by
 * item, takes a quantity and unit, toggles the print button, and tracks the focused line.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{

	public interface ISalesIssueARReserveInvoiceLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
        /// <summary>
        /// uomChanged and decoded are passed in with the lines.
        /// </summary>
        void FillARReserveInvoiceLines(List<ARReserveInvoiceLine> selectedReserveInvoice, bool uomChanged, bool decoded);
		void SelectOrFilterByItemCode(string filterByItemCode, List<ARReserveInvoiceLine> reserveInvoiceLines);

		void SetItemText(string itemText);
		void SetARReserveInvoiceText(string reserveInvoice);
		void SetQuantity(decimal quantity);
		void SetUoMText(string uomName);
		void ClearFilter();
		void ClearItem();
		void FocusOnItem();
		void FocusOnQuantity();

		void DisablePrintButton();
		void EnablePrintButton();

        /// <summary>
        /// The focused line is saved and restored by its int line number.
        /// </summary>
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
	}
}
