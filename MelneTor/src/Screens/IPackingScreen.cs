/*
 * Contract for the paged delivery list used for packing, with a document number field to clear or
 * focus.
 */
using System.Collections.Generic;

using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IPackingScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
	{
        void FillDataRepeater(List<Delivery> deliveries);
        void FocusDataRepeater(int index);
		void ClearDocNumber();
		void FocusOnDocNumber();
    }
}
