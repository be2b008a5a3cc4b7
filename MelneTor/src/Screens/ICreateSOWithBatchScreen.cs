/*
 * Contract for the sales order list used with batches: list and focus orders, edit and read the
 * customer field, and show or hide Resume and Post.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ICreateSOWithBatchScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<SalesOrder> salesOrders);
        void FocusDataRepeater(int index);
        void SetCustomerText(string customerText);
        void ClearCustomer();
        void FocusOnCustomer();
		string GetCustomerText();
        void ShowResumeButton();
        void HideResumeButton();
        void ShowPostButton();
        void HidePostButton();
    }
}
