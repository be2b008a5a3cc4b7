/*
 * Contract for choosing a business place from a list and moving focus onto a given entry.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IBusinessPlaceSelectionScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        void FillBusinessPlaces(List<BusinessPlace> businessPlaces);
        void FocusOnBusinessPlace(BusinessPlace businessPlace);
    }
}
