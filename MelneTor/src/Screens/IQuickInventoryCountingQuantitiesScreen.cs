/*
 * Defines the quantities step of quick inventory counting. It shows counted stocks for one bin,
 * has item, batch/serial and quantity fields, and switches layout by how the item is managed. It
 * also exposes the bin, the warehouse and an initializing flag.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;


namespace MelneTor.Screens
{
	public interface IQuickInventoryCountingQuantitiesScreen : ILMSScreen, IMScreenCustomizationServices
	{
		string BinLocationCode { get; }
		string WarehouseCode { get; }
		/// <summary>
		/// This is a read-only flag that callers can check while the screen is being set up.
		/// </summary>
		bool IsInitializing { get; }

		void FillCountedStocks(List<BinLocationCountedStock> countedStocks);

        /// <summary>
        /// Focus is found by item code and serial number.
        /// </summary>
        void FocusDataRepeaterOnSerialItem(string itemCode, string serialNumber);

		void FillSpecialFields(BinLocationCountedStock stock);
		void ClearSpecialFields();
		void SetItemText(string itemText);
		void SetQuantity(string quantityText);
		void ClearItem();
		void ClearBatchSerial();
		void FocusOnItem();
		void FocusOnBatchSerial();
		void FocusOnQuantity();
		/// <summary>
		/// The normal, batch and serial layouts are three separate calls, and none of them takes an
		/// argument.
		/// </summary>
		void SetNormalLayout();
		void SetBatchLayout();
		void SetSerialLayout();
		void SetUoMText(string uomName);
		void SetBatchOrSerialNumber(string batchOrSerialNumber);
        void ResetDataRepeaterFocus();
        void HideBatchSerialLabel();
        
        /// <summary>
        /// Matches a row on item, batch, serial and unit. This is a wider key than
        /// FocusDataRepeaterOnSerialItem, which uses only item and serial.
        /// </summary>
        void TrySetDataRepeaterFocused(string itemCode, string batchNum, string serialNum, string uom);
    }
}
