/*
 * Contract for the paged credit note search screen. Its list holds ARInvoice rows, with document
 * number, customer, due date and item filters to set, clear or focus, and a Post button to show or
 * hide.
 */
using BXMobileLMSData;
using System.Collections.Generic;

using AppLogicBaseCustomization;

namespace MelneTor.Screens
{
	public interface ICreditNoteScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
    {
		void FillDataRepeater(List<ARInvoice> deliveries);
        void FocusDataRepeater(int index);
        void SetItemText(string itemText);
        void SetCustomerText(string customerText);
		void ClearDocNumber();
		void ClearCustomer();
		void ClearDueDate();
        void ClearItem();
		void FocusOnDocNumber();
		void FocusOnCustomer();
		void FocusOnDueDate();
        void FocusOnItem();
		void HidePostButton();
        void ShowPostButton();
    }
}
