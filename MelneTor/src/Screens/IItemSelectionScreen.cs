/*
 * Contract for a paged item picker; IsDocFilter is a read-write flag the caller can set on the
 * screen.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IItemSelectionScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices, IPageableScreen
    {
        void FillItems(List<Item> items);
        void TryFocusOnItem(Item item);

        bool IsDocFilter { get; set; }
    }
}
