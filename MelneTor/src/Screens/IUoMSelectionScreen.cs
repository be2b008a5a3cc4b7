/*
 * Lists UoMGroupDetails rows for an item and a group code, with a Try focus call that takes one of
 * those rows.
 */
using BXMobileLMSData;
using AppLogicBaseCustomization;
using System.Collections.Generic;

namespace MelneTor.Screens
{
    public interface IUoMSelectionScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void FillUoMLines(List<UoMGroupDetails> uomGroup);

        void FillItem(Item item);

        void FillUoMGroup(string uomGroupCode);

        void TryFocusOnUoMGroupDetails(UoMGroupDetails uomGroupDetails);
    }
}
