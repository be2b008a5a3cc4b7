/*
 * Contract for the paged batch delivery list: fill and focus a list of merged sales documents. It
 * also sets, clears and focuses the sales document, customer, due date and item filters, and shows
 * or hides Post.
 */
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IBatchDeliveryScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices, IPageableScreen
    {
		void FillDataRepeater(List<SalesDocumentBase> mergedSalesDocs);
        void FocusDataRepeater(int index);
        void SetItemText(string itemText);
        void SetCustomerText(string customerText);
		void ClearSalesDocNumber();
		void ClearCustomer();
		void ClearDueDate();
        void ClearItem();
		void FocusOnSalesDocNumber();
		void FocusOnCustomer();
		void FocusOnDueDate();
        void FocusOnItem();
		void HidePostButton();
        void ShowPostButton();
        void SetDataRepeaterExtraEvent();
    }
}
