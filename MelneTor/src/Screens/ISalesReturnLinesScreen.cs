/*
 * Defines the delivery lines screen for sales returns: line list, item filter, quantity and unit
 * fields, print controls and focused line tracking.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{

	public interface ISalesReturnLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
		/// <summary>
		/// uomChanged and decoded are passed in with the lines, as on the sales issue line screens.
		/// </summary>
		void FillDeliveryLines(List<DeliveryLine> lines, bool uomChanged, bool decoded);
		void SelectOrFilterByItemCode(string filterByItemCode, List<DeliveryLine> deliveryLines);

		void SetItemText(string itemText);
		void SetDeliveryText(string delivery);
		void SetQuantity(decimal quantity);
		void SetUoMText(string uomName);
		void ClearFilter();
		void ClearItem();
		void FocusOnItem();
		void FocusOnQuantity();

		void DisablePrintButton();
		void EnablePrintButton();
		void EnablePOI();

        /// <summary>
        /// The focused line is saved and restored by its int line number.
        /// </summary>
        int TryGetDataRepeaterFocusedLineNumber();
        void TrySetDataRepeaterFocusedLineNumber(int lineNumber);
	}
}
