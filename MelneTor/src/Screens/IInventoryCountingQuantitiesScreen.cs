/*
 * Contract for entering counted quantities at one location; BinLocationCode and WarehouseCode
 * expose where counting happens. Counted stocks, item, batch or serial, quantity and unit fields
 * are filled and focused, with separate layouts for normal, batch and serial items.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IInventoryCountingQuantitiesScreen : ILMSScreen, IMScreenCustomizationServices
    {
        string BinLocationCode { get; }
        string WarehouseCode { get; }

        void FillCountedStocks(List<CountedStock> countedStocks);
        void FocusDataRepeaterOnSerialItem(string itemCode, string serialNumber);
        void FillSpecialFields(CountedStock stock);
		void ClearSpecialFields();
        void SetItemText(string itemText);
        void SetQuantity(string quantityText);
        void ClearItem();
        void ClearBatchSerial();
        void FocusOnItem();
        void FocusOnBatchSerial();
        void FocusOnQuantity();
        void SetNormalLayout();
        void SetBatchLayout();
        void SetSerialLayout();
        void SetUoMText(string uomName);
        void SetBatchOrSerialNumber(string batchOrSerialNumber);
        void SetDataRepeaterVisibility(bool visible);
        void SetCountedStockNo(string stockNumber);
        void DisableBatchSerialLabel();
        /// <summary>
        /// Restoring focus keys a row by item, batch number, serial number and unit of measure
        /// together.
        /// </summary>
        void TrySetDataRepeaterFocused(string itemCode, string batchNum, string serialNum, string uom);
    }
}
