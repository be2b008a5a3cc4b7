/*
 * Contract for a paged list of generic key-value entries, one of which can be focused.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IGenericSelectionScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices, IPageableScreen
    {
        void FillItems(List<GenericKeyValueData> items);
        void TryFocusOnItem(GenericKeyValueData item);
    }
}
