/*
 * Defines the stock query screen. It lists bin stocks, has item, batch and warehouse/bin filter
 * fields, and exposes flags for which selection modes are active.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{

	public interface IQueryStocksScreen : ILMSScreen, IMScreenCustomizationServices
	{
		void FillDataRepeater(List<BinLocationStock> binStocks);

		/// <summary>
		/// The row is matched on warehouse, bin internal number, item and unit together.
		/// </summary>
		void TryFocusDataRepeater(string warehouseCode, int binInternalNumber, string itemCode, string uom);

		/// <summary>
		/// IsStockInfo and the two selection flags below are getters only, so callers read them and
		/// cannot set them.
		/// </summary>
		bool IsStockInfo { get; }

		bool IsLocationSelectionEnabled { get; }

		bool IsBatchSelectionEnabled { get; }

		void SetItemText(string itemText);
		void SetWHBinLocation(string locationText);
		void FocusOnItem();
		void FocusOnBatch();
		void FocusOnWHBinLocation();
		void ClearItem();
		void ClearBatch();
		void ClearWHBinLocation();
		string GetSelectedBinLocationCode();
		void HideSerBatButton();
		void ShowSerBatButton();

		/// <summary>
		/// Takes one flag to turn the unit selector on or off.
		/// </summary>
		void SetUoMSelectorEnabled(bool enabled);

		void SetUoMText(string uom);

		void SetBatch(string batchNumber);
	}
}
