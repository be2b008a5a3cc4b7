/*
 * Defines the screen that lists batch transfer details for one batch and sales order.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{
	public interface ISOBatchTransferDetailsScreen : ILMSScreen, IMScreenCustomizationServices
	{
		void FillDataRepeater(List<BinStockTransferBatch> batchTransfers);

		void SetBatchNumberText(string batchNumber);
		/// <summary>
		/// The order is shown from its number and a card name.
		/// </summary>
		void SetSalesOrderText(int soNumber, string cardName);
	}
}
