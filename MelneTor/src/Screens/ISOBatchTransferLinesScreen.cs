/*
 * Defines the sales order batch transfer lines screen. It lists order lines, takes batch and
 * target bin input, and can read or restore the focused row.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{

	public interface ISOBatchTransferLinesScreen : ILMSScreen, IMScreenCustomizationServices
	{
		void FillSalesOrderLines(List<SalesOrderLineUI> salesOrderLines, bool uomChanged);

		void SetDocNumberText(int docNumber);

		void ClearBatch();
		void FocusOnBatch();

		void ClearBinLocationTo();
		void FocusOnBinLocationTo();
		void SetBinLocationToText(string location);

		void FocusOnFirstListElement();

        /// <summary>
        /// The three getters each return one string key of the focused row.
        /// </summary>
        string TryGetDataRepeaterFocusedItem();
        string TryGetDataRepeaterFocusedWH();
        string TryGetDataRepeaterFocusedBin();

        /// <summary>
        /// This takes the same three keys back, in item, warehouse, bin order.
        /// </summary>
        void TrySetDataRepeaterFocusedItemAndLocation(string itemCode, string whCode, string binCode);

        /// <summary>
        /// Returns the whole focused line object, not just its keys.
        /// </summary>
        SalesOrderLineUI TryGetDataRepeaterFocusedOrderLine();
	}
}
