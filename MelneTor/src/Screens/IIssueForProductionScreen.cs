/*
 * Contract for the paged production order list, with product, warehouse, order number and due date
 * filters and a Post button. ReceiptByProductsEvents calls FillDataRepeater, Show/HidePostButton
 * and the paging members of this shape on its Screen.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IIssueForProductionScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
	{
        void FillDataRepeater(List<ProductionOrder> productionOrders);
        void FocusDataRepeater(int index);
        void SetItemText(string productText);
        void SetWarehouseText(string warehouseText);
        void ClearProductionOrderNo();
        void ClearProduct();
        void ClearDueDate();
        void ClearWarehouse();
        void FocusOnProductionOrderNo();
        void FocusOnProduct();
        void FocusOnDueDate();
        void HidePostButton();
        void ShowPostButton();
    }
}
