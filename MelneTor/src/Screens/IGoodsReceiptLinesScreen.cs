/*
 * Contract for the goods receipt lines entry screen. It shows warehouse, item, price, account,
 * unit of measure and quantity text, and filters or selects by item and warehouse code. Its rows
 * are GoodsReceiptPOLine, the same line type the goods receipt PO lines screens use.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IGoodsReceiptLinesScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<GoodsReceiptPOLine> receiptLines);
        void SetWarehouseText(string whCode);
        void SetItemText(string itemText);
        void SetPriceText(string priceText);
        void SetAccountText(string accountText);
        void SetUoMText(string uom);
        void SetQuantityText(string quantityText);
        void ClearFilter();
        void ClearWarehouse();
        void ClearItem();
        void ClearPrice();
        void ClearAccount();
        void FocusOnItem();
        void FocusOnQuantity();
        void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, List<GoodsReceiptPOLine> receiptLines);
        /// <summary>
        /// Focus is read and restored through the item code and warehouse code pair that also
        /// drives filtering.
        /// </summary>
        void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode);
        void TrySetDataRepeaterFocused(string itemCode, string warehouseCode);
        void SetDataRepeaterFocusedOnLastItem();
    }
}
