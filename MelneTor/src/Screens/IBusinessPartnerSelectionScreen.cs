/*
 * Contract for picking a business partner from a list; IsSupplier exposes whether the screen works
 * in supplier mode.
 */
using System.Collections.Generic;

using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IBusinessPartnerSelectionScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        bool IsSupplier { get; }
        
        void FillBusinessPartners(List<BusinessPartner> partners);

        void TryFocusOnBusinessPartner(BusinessPartner partner);
    }
}
