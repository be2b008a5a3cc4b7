/*
 * Declares what a screen offers its customization: setup with page info and an events object,
 * reading and writing named field values, clicking or focusing items by ID, and replacing control
 * valid values.
 */
using System;
using System.Collections.Generic;
using BxServiceCommon.Data;

namespace AppLogicBaseCustomization
{
	public interface IMScreenCustomizationServices
	{
		String Id { get; }
		/// <summary>
		/// The events object given here takes a services object back as targetScreen in its
		/// Customization_Event method.
		/// </summary>
		void SetupCustomization(PageCustomizationInfo customInfo, IMScreenCustomizationEvents screenEvents );
		Dictionary<string, Object> ExternalScreenFields { get; set; }
		
		Object Customization_GetFieldValue(string screenFieldname);
		void Customization_SetFieldValue(string screenFieldname, Object value);
		void Customization_Click(string screenItemID);
		void Customization_Focus(string screenItemID);
		void UpdateProtectedFields();
		Dictionary<string, Object> Customization_GetFieldValues();
		void Customization_SetValidValues(String controlName, List<KeyValuePair<String, String>> validValues);
		void Customization_SetDefaultValidValue(String controlName, KeyValuePair<String, String> keyValuePair);
	}
}
