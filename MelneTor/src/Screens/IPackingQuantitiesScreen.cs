/*
 * Contract for the packing quantities screen, which lists items in a package. It offers bulk
 * select and deselect, selecting one given item, and item, quantity, unit and package fields.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
	public interface IPackingQuantitiesScreen : ILMSScreen, IMScreenCustomizationServices
	{
        void FillDataRepeater(List<ItemInPackage> itemsInPackage);

        void SelectAllListElements();
        void DeselectAllListElements();

        void SetPackageText(string packageText);
        void SetItemText(string itemText);
        void SetQuantityText(string quantityText);
		void SetUoMText(string uomName);
		void FocusOnItem();
		void FocusOnQuantity();
        void ClearItem();

        void SelectOnlyListElement(ItemInPackage firstItem);
	}
}
