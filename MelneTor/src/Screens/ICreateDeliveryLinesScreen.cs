/*
 * Contract for the delivery lines entry screen. It lists delivery lines, shows the item, customer,
 * warehouse, quantity and unit of measure being entered, and filters or selects lines by item and
 * warehouse code.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ICreateDeliveryLinesScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<DeliveryLine> deliveryLines);
        void SetItemText(string itemText);
        void SetCustomerText(string cardCode, string cardName);
        void SetWarehouseText(string whCode);
        void SetQuantity(decimal quantity);
        void SetUoMText(string uom);
        void ClearFilter();
        void ClearItem();
        void ClearWarehouse();
        void FocusOnItem();
        void FocusOnQuantity();
        void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, List<DeliveryLine> deliveryLines);
        /// <summary>
        /// The focus getter and setter identify a row by the same item code and warehouse code pair
        /// used for filtering; the getter returns both through out parameters.
        /// </summary>
        void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode);
        void TrySetDataRepeaterFocused(string itemCode, string warehouseCode);
        void SetDataRepeaterFocusedOnLastItem();
    }
}
