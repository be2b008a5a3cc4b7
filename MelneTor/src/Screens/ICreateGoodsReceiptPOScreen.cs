/*
 * Contract for the goods receipt PO list screen: list and focus receipts, edit and read the
 * supplier field, and show or hide the Resume and Post buttons.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ICreateGoodsReceiptPOScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<GoodsReceiptPO> goodsReceiptPOs);
        void FocusDataRepeater(int index);
        void SetSupplierText(string supplierText);
        void ClearSupplier();
        void FocusOnSupplier();
		string GetSupplierText();
        void ShowResumeButton();
        void HideResumeButton();
        void ShowPostButton();
        void HidePostButton();
    }
}
