/*
 * Defines the pageable delivery list for sales returns. It has document, customer, due date and
 * item search fields that can be cleared and focused, and post button visibility.
 */
using System.Collections.Generic;
using BXMobileLMSData;
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{
    public interface ISalesReturnScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
    {
        void FillDataRepeater(List<BXMobileLMSData.Delivery> deliveries);
        /// <summary>
        /// index is a position in the delivery list last passed to FillDataRepeater.
        /// </summary>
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
