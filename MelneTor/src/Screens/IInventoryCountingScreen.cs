/*
 * Contract for the paged inventory counting document list, with document number, count date and
 * inventory counter fields to clear or focus.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IInventoryCountingScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
	{
        void FillDataRepeater(List<InventoryCounting> inventoryCountingDocuments);
        void FocusDataRepeater(int index);
        void ClearDocNumber();
        void ClearCountDate();
        void ClearInventoryCounter();
        void FocusOnCountDate();
        void FocusOnDocNumber();
        void FocusOnInventoryCounter();
    }
}
