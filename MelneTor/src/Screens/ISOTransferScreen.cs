/*
 * Defines the pageable sales order list screen for transfers. It has a settable caption, search
 * fields and post button visibility.
 */
using System.Collections.Generic;
using BXMobileLMSData;
using AppLogicBaseCustomization;


namespace MelneTor.Screens
{
	public interface ISOTransferScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
	{
		void SetCaption(string caption);

		void FillDataRepeater(List<SalesOrder> salesOrders);
		void FocusDataRepeater(int index);

		/// <summary>
		/// This has both a getter and a setter, so callers can switch the screen between batch and
		/// normal transfer.
		/// </summary>
		bool IsBatchTransfer { get; set; }

		void SetItemText(string itemText);
		void SetCustomerText(string customerText);

		void ClearSalesOrderDocNum();
		void ClearCustomer();
		void ClearDueDate();
		void ClearItem();

		void FocusOnSalesOrderDocNum();
		void FocusOnCustomer();
		void FocusOnDueDate();
		void FocusOnItem();

		void HidePostButton();
		void ShowPostButton();
	}
}
