/*
 * Contract for the goods receipt PO lines entry screen. It lists receipt lines and shows the item,
 * supplier, warehouse, quantity, unit of measure and bin location being entered. Lines are
 * filtered, selected or refocused by item and warehouse code.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ICreateGoodsReceiptPOLinesScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<GoodsReceiptPOLine> goodsReceiptPOLines);
        void SetItemText(string itemText);
        void SetSupplierText(string cardCode, string cardName);
        void SetWarehouseText(string whCode);
        void SetQuantity(decimal quantity);
        void SetUoMText(string uom);
        void SetBinLocation(string binLocation);
        void ClearFilter();
        void ClearItem();
        void ClearWarehouse();
        void ClearBinLocation();
        void FocusOnItem();
        void FocusOnQuantity();
        void FocusOnBinLocation();
        /// <summary>
        /// Bin location input can be switched on and off apart from the other fields, next to its
        /// own set, clear and focus members.
        /// </summary>
        void EnableBinLocation();
        void DisableBinLocation();
		void EnablePOI();
        void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, List<GoodsReceiptPOLine> goodsReceiptPOLines);
        void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode);
        void TrySetDataRepeaterFocused(string itemCode, string warehouseCode);
        void SetDataRepeaterFocusedOnLastItem();
    }
}
