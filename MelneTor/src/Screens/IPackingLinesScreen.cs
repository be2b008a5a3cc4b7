/*
 * Contract for the packing lines screen listing delivery packages, with delivery, customer, sales
 * order and package number captions. Filtering, selection and focus restore all use the integer
 * package number.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IPackingLinesScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillDeliveryPackages(List<DeliveryPackage> packages);
        void SelectOrFilterByPackageNum(int packageNumFilter, List<DeliveryPackage> deliveryPackages);
        void SetDeliveryText(string deliveryText);
        void SetCustomerText(string customerText);
        void SetSalesOrderText(string salesOrderText);
        void SetPackageNum(string packageNum);
        void ClearFilter();
		void ClearPackageNum();
		int TryGetDataRepeaterFocusedPackageNumber();
        void TrySetDataRepeaterFocusedPackageNumber(int packageNum);
    }
}
