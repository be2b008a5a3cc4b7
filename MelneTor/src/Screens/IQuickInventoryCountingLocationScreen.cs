/*
 * Defines the location step of quick inventory counting: a warehouse/bin field, the document
 * number, remarks and the set of counted bins.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;

namespace MelneTor.Screens
{

	public interface IQuickInventoryCountingLocationScreen : ILMSScreen, IMScreenCustomizationServices
	{
		void ClearWHBinLocation();
		void FocusOnWHBinLocation();
		/// <summary>
		/// Bin codes are keys, so each code appears at most once, each with a bool.
		/// </summary>
		void FillCountedStocks(Dictionary<string, bool> binCodes);
		string GetWHBinLocationText();
		void SetDocumentNumber(string docNum);
		void SetRemarks(string remarks);
		void SetWHBinLocation(string location);
	}

}
