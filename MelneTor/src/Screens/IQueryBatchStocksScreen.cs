/*
 * Defines the screen that shows a batch's stock by bin location. It exposes the batch number and
 * whether batch selection is enabled.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{

	public interface IQueryBatchStocksScreen : ILMSScreen, IMScreenCustomizationServices
	{
		string BatchNumber { get; }
		bool IsBatchSelectionEnabled { get; }

		void FillLocationStocks(List<BinLocationStockBatch> batchLocationStocks);
		/// <summary>
		/// Returns the batch picked in the list, which is separate from the BatchNumber property.
		/// </summary>
		string GetSelectedBatchNumber();
		void SetDisplayData(BinLocationStock binLocationStock);
	}
}
