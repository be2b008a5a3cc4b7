/*
 * Contract for entering a POI and a folio number range; each field's focus method matches a
 * FolioNumberingError value.
 */
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{
	public interface IFolioNumberingScreen : ILMSScreen, IMScreenCustomizationServices
	{
        void SetPOI(string value);
        void SetFolioNumberFrom(string value);
        void SetFolioNumberTo(string value);

        void FocusOnPOI();
        void FocusOnFolioNumberFrom();
        void FocusOnFolioNumberTo();
	}
}
