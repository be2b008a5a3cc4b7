/*
 * Defines the quantities entry screen shared by batch-managed item flows. It lists bin stocks by
 * batch, shows a total, and has bin, batch and quantity fields that can be set, validated, cleared
 * and focused. The receipt and sales variants extend this interface.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IQuantitiesBatchBaseScreen : ILMSScreen, IMScreenCustomizationServices
	{
		bool HasTotalQuantity { get; }

		void FillDataRepeater(List<BinLocationStockBatch> binLocationStocksBatch);
		/// <summary>
		/// Takes the total, the quantity in the selected bin, a multiplier and a unit. The serial
		/// version of this call has no multiplier.
		/// </summary>
		void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom);
		void FillAndValidateBinLocation(string binLocationCode);
		void FillAndValidateBatchNumber(string batchNumber);
		void FillSpecialFields(BinLocationStockBatch stock);
		void ClearSpecialFields();
		void ClearBinLocation();
		void ClearBatchNumber();
		void FocusOnQuantity();
		void FocusOnBinLocation();
		void FocusOnBatchNumber();

		void SetOKButtonText(string text);
		void SetItem(string item);
		void SetBinLocation(string binLocation);
		void SetBatch(string newBatchNumber);
		void SetUoMText(string uom);
		/// <summary>
		/// Quantity is given as a string here, not a decimal as on the pick screens.
		/// </summary>
		void SetQuantity(string quantity);

		void DisableBinLocation(string text);
		void EnableBinLocation();
	}
}
