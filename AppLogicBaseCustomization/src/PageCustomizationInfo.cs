using System.Collections.Generic;
using BxServiceCommon.Data;

namespace AppLogicBaseCustomization
{
    /// <summary>
    /// Per-page customization metadata.
    /// </summary>
    public class PageCustomizationInfo
    {
        ///<summary>
        ///The mobile program id for the page
        ///</summary>
        public string MobileProgramID { get; set; }

        ///<summary>
        ///The page's identifier
        ///</summary>
        public string PageID { get; set; }

        ///<summary>
        ///The list of custom fields defined for the page
        ///</summary>
        public List<CustomScreenField> CustomFields { get; set; }

        ///<summary>
        ///The custom sorting methods defined for the page
        ///</summary>
        public Dictionary<string, List<CustomSortingMethod>> CustomSortingMethods { get; set; }

        ///<summary>
        ///The list of events defined for the page
        ///</summary>
        public List<string> Events { get; set; }

        ///<summary>
        ///Composes the user query name for a given event on this page
        ///from the program id, the page id and the event name.
        ///</summary>
        ///<param name="eventName">The event name</param>
        ///<returns>The event's user query name</returns>
        public string EventUserQueryName(string eventName)
        {
            // The name is program id, page id and event joined by underscores, e.g. "P1", "Main",
            // "OnLoad" gives "P1_Main_OnLoad". A null part becomes empty ("P1__OnLoad"), and parts
            // that contain underscores can yield the same name for different pages.
            return string.Format("{0}_{1}_{2}", MobileProgramID, PageID, eventName);
        }
    }
}
