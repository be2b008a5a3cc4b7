/*
 * Contract for the paged purchase document list of goods receipt PO. It fills and focuses the
 * list, reads back the documents currently displayed, and sets, clears or focuses item, document
 * number, supplier and due date filters. It also shows or hides Post and Receive.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IGoodsReceiptPOScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
    {
        void FillDataRepeater(List<PurchaseDocumentBase> purchaseDocs);
        void FocusDataRepeater(int index);
        List<PurchaseDocumentBase> GetDisplayedPurchaseDocuments();
        void SetItemText(string itemText);
        void SetSupplierText(string supplierText);
        void ClearItem();
        void ClearPurchaseDocNumber();
        void ClearSupplier();
        void ClearDueDate();
        void FocusOnItem();
        void FocusOnPurchaseDocNumber();
        void FocusOnSupplier();
        void FocusOnDueDate();
        void HidePostButton();
        void ShowPostButton();
        void HideReceiveButton();
        void ShowReceiveButton();
    }
}
