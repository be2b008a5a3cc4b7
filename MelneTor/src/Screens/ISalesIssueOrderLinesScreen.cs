/*
 * Defines the sales order lines screen for sales issue: line list, item filter, quantity and unit
 * fields, print button and focused line tracking.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{

	public interface ISalesIssueOrderLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
		/// <summary>
		/// uomChanged and decoded are passed in with the lines, the same as on the reserve invoice
		/// screen.
		/// </summary>
		void FillSalesOrderLines(List<SalesOrderLineUI> lines, bool uomChanged, bool decoded);
		void SelectOrFilterByItemCode(string filterByItemCode, List<SalesOrderLineUI> salesOrderLines);

		void SetItemText(string itemText);
		void SetSalesOrderText(string salesOrder);
		void SetQuantity(decimal quantity);
		void SetUoMText(string uomName);
		void ClearFilter();
		void ClearItem();
		void FocusOnItem();
		void FocusOnQuantity();

		void DisablePrintButton();
		void EnablePrintButton();

        /// <summary>
        /// The focused line is kept as an int line number, so it can be restored after a refill.
        /// </summary>
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
	}
}
