/*
 * Declares the hooks a screen can call on its customization object, each keyed by screen ID and,
 * for events, an event name, returning a flag, value maps or string lists.
 */
using System;
using System.Collections.Generic;

namespace AppLogicBaseCustomization
{
	public interface IMScreenCustomizationEvents
	{
		bool Customization_Event(string screenID, string eventName, IMScreenCustomizationServices targetScreen);
		Dictionary<string, Object> Customization_GetALObjectValues(string screenID);
		Dictionary<string, Object> ProtectedFields { get; set; }
		List<String> Customization_InternalDataRepeaterEvent(string screenID, string eventName);
	}
}
