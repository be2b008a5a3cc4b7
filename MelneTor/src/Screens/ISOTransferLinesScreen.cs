/*
 * Defines the sales order transfer lines screen. It lists lines, filters them by item, takes a
 * quantity and unit, and saves and restores the focused line.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{

	public interface ISOTransferLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
		void FillSalesOrderLines(List<SalesOrderLineUI> salesOrderLines, bool uomChanged);
		void SetItemText(string itemText);
		void SetDocNumberText(int docNumber);
		void SetQuantity(decimal quantity);
		void SetUoMText(string uomName);
		void ClearFilter();
		void ClearItem();
		void FocusOnItem();
		void FocusOnQuantity();
		void SelectOrFilterByItemCode(string filterByItemCode, List<SalesOrderLineUI> salesOrderLines);

        /// <summary>
        /// The focused line is read and set by its int line number. The full line can be read as
        /// well.
        /// </summary>
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);

        SalesOrderLineUI TryGetDataRepeaterFocusedOrderLine();
	}
}
