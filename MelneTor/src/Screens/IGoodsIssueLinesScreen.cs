/*
 * Contract for the goods issue lines entry screen. It lists issue lines, shows warehouse, item,
 * price, account, unit of measure and quantity text, and filters or selects by item and warehouse
 * code.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IGoodsIssueLinesScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<GoodsIssueLine> issueLines);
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
        void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, List<GoodsIssueLine> issueLines);
        /// <summary>
        /// The focus getter and setter work on the item code and warehouse code pair, the same key
        /// the filter uses.
        /// </summary>
        void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode);
        void TrySetDataRepeaterFocused(string itemCode, string warehouseCode);
        void SetDataRepeaterFocusedOnLastItem();
    }
}
