/*
 * Contract for the delivery list screen: list and focus deliveries, edit and read the customer
 * field, and show or hide the Resume and Post buttons.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ICreateDeliveryScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDataRepeater(List<Delivery> deliveries);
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
