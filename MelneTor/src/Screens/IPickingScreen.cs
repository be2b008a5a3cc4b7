/*
 * Defines the pick list search screen. It shows a pageable list of pick lists, with filter fields
 * for list number, customer, due date, item and warehouse that can be cleared and focused.
 */
using System.Collections.Generic;
using BXMobileLMSData;
using AppLogicBaseCustomization;


namespace MelneTor.Screens
{
    public interface IPickingScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
    {
        void FillDataRepeater(List<PickList> pickLists);
        /// <summary>
        /// index is a position in the list last passed to FillDataRepeater.
        /// </summary>
        void FocusDataRepeater(int index);

        void SetItemText(string itemText);
        void SetCustomerText(string customerText);
        void SetWarehouseText(string warehouseText);

        void ClearPickListNo();
        void ClearCustomer();
        void ClearDueDate();
        void ClearItem();
        void ClearWarehouse();

        void FocusOnPickListNo();
        void FocusOnCustomer();
        void FocusOnDueDate();
        void FocusOnItem();

        /// <summary>
        /// Takes a single flag for whether streamlined picking is enabled.
        /// </summary>
        void SetStreamLinedPickingEnabled(bool streamLinedPickingEnabled);
    }
}
