/*
 * Defines the pageable sales document list for sales issue. It has search fields, post button
 * visibility, and a list fed with SalesDocumentBase entries.
 */
using System.Collections.Generic;
using BXMobileLMSData;
using AppLogicBaseCustomization;


namespace MelneTor.Screens
{
	public interface ISalesIssueScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
	{
		/// <summary>
		/// The list takes the base type, so different sales document types can be shown in one
		/// list.
		/// </summary>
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

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void SetDataRepeaterExtraEvent();
	}
}
