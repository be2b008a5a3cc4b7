/*
 * Defines the lines screen for production order by-products. It lists order lines, filters them by
 * item code, shows the order and due date, and saves and restores the focused line by its number.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{

	public interface IReceiptByProductsLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
		/// <summary>
		/// uomChanged is passed in alongside the lines.
		/// </summary>
		void FillProductionOrderLines(List<ProductionOrderLine> productionOrderLines, bool uomChanged);
		void SelectOrFilterByItemCode(string itemCodeFilter, List<ProductionOrderLine> productionOrderLines);
		void SetItemText(string itemText);
		void SetProductionOrder(string productionOrderText, System.DateTime dueDate);
		void SetUoMText(string uomName);
		void SetQuantity(decimal quantity);
		void ClearItem();
		void ClearFilter();
		void FocusOnItem();
		void FocusOnQuantity();

        /// <summary>
        /// The getter returns an int line number, and the setter takes the same value back to
        /// restore focus.
        /// </summary>
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
	}
}
