using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppLogicBaseCustomization;
using BxServiceCommon.Data;

namespace MelneTor
{
    /// <summary>
    /// Outcome of a customization event: how the flow goes on and the text to show.
    /// </summary>
    public class CustomizationEventResult
    {
        public CustomizationEventResultType ResultType { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Holds the customization data downloaded from the server, hands each page its custom fields,
    /// sorting methods and events, and runs a page event as the user query named after it
    /// (program id, page id and event name).
    /// </summary>
    public class CustomizationManager
    {
        /// <summary>
        /// Result columns of an event's user query that steer the flow; every other column is a
        /// field of the screen (or a protected field) that gets the returned value.
        /// </summary>
        public const string RESULT_TYPE_COLUMN = "ResultType";
        public const string RESULT_MESSAGE_COLUMN = "Message";

        private ICustomServiceFunctions myServiceFunctions;
        private string myMobileProgramID;
        private bool myDebugMode;
        private CustomizationData myCustomizationData;

        public CustomizationManager(ICustomServiceFunctions serviceFunctions, string mobileProgramID, bool debugMode)
        {
            myServiceFunctions = serviceFunctions;
            myMobileProgramID = mobileProgramID;
            myDebugMode = debugMode;
        }

        public void DownloadCustomizationData()
        {
            myCustomizationData = myServiceFunctions.GetCustomizationDataFromServer();
        }

        public PageCustomizationInfo GetCustomizationForPage(string pageID)
        {
            PageCustomizationInfo pInfo = new PageCustomizationInfo();
            pInfo.MobileProgramID = myMobileProgramID;
            pInfo.PageID = pageID;
            pInfo.CustomFields = new List<CustomScreenField>();
            pInfo.CustomSortingMethods = new Dictionary<string, List<CustomSortingMethod>>();
            pInfo.Events = new List<string>();
            if (myCustomizationData == null)
            {
                return pInfo;
            }

            if (myCustomizationData.ScreenFields != null)
            {
                pInfo.CustomFields.AddRange(myCustomizationData.ScreenFields.Where(field => field.Screen == pageID && IsOfThisProgram(field.Module)));
            }
            if (myCustomizationData.CustomSortingMethods != null)
            {
                foreach (CustomSortingMethod method in myCustomizationData.CustomSortingMethods.Where(m => m.Screen == pageID && IsOfThisProgram(m.Module)).OrderBy(m => m.Index))
                {
                    string dataRepeater = method.DataRepeater ?? string.Empty;
                    if (!pInfo.CustomSortingMethods.ContainsKey(dataRepeater))
                    {
                        pInfo.CustomSortingMethods.Add(dataRepeater, new List<CustomSortingMethod>());
                    }
                    pInfo.CustomSortingMethods[dataRepeater].Add(method);
                }
            }
            if (myCustomizationData.UserQueries != null)
            {
                // An event exists for the page when a user query is named "<program>_<page>_<event>";
                // the page lists the user query names, as the screens list their events.
                string prefix = pInfo.EventUserQueryName(string.Empty);
                pInfo.Events.AddRange(myCustomizationData.UserQueries.Where(uq => uq != null && uq.StartsWith(prefix) && uq.Length > prefix.Length));
            }
            return pInfo;
        }

        private bool IsOfThisProgram(string module)
        {
            return string.IsNullOrEmpty(module) || module == myMobileProgramID;
        }

        /// <summary>
        /// Runs the user query of the event with the screen's field values, the application logic
        /// values and the protected fields as named parameters, and writes the returned values
        /// into the target screen. Returns null when the page has no such event or the query
        /// returns no row.
        /// </summary>
        public CustomizationEventResult HandleCustomizationEvent(PageCustomizationInfo pInfo, string eventName, IMScreenCustomizationServices customScreen, IMScreenCustomizationEvents screenEvents, IMScreenCustomizationServices targetScreen)
        {
            if (pInfo == null || pInfo.Events == null || !pInfo.Events.Contains(pInfo.EventUserQueryName(eventName)))
            {
                return null;
            }

            Dictionary<string, object> values = new Dictionary<string, object>(targetScreen.Customization_GetFieldValues());
            AddMissing(values, customScreen.Customization_GetFieldValues());
            AddMissing(values, screenEvents.Customization_GetALObjectValues(pInfo.PageID));
            AddMissing(values, screenEvents.ProtectedFields);

            UserQueryRequest request = new UserQueryRequest();
            request.UserQueryID = pInfo.EventUserQueryName(eventName);
            request.Parameters = new List<string>();
            request.ParameterTypes = new List<string>();
            request.NamedParameters = values.Select(value => UserQueryNamedParameterUtil.Serialize(value.Key, value.Value)).ToList();

            UserQueryResults results;
            try
            {
                results = myServiceFunctions.ExecuteUserQuery(request);
            }
            catch (Exception ex)
            {
                return new CustomizationEventResult { ResultType = CustomizationEventResultType.ErrorWithMessageBox, Message = myDebugMode ? request.UserQueryID + ": " + ex : ex.Message };
            }

            if (results == null || results.Header == null || results.Header.ColumnNames == null || results.Rows == null || results.Rows.Count == 0)
            {
                return null;
            }

            CustomizationEventResult result = new CustomizationEventResult { ResultType = CustomizationEventResultType.Success };
            List<string> columns = results.Header.ColumnNames;
            List<string> row = results.Rows[0].Values;
            for (int index = 0; index < columns.Count && index < row.Count; index++)
            {
                if (columns[index] == RESULT_TYPE_COLUMN)
                {
                    result.ResultType = (CustomizationEventResultType)Enum.Parse(typeof(CustomizationEventResultType), row[index], true);
                }
                else if (columns[index] == RESULT_MESSAGE_COLUMN)
                {
                    result.Message = row[index];
                }
                else
                {
                    string columnType = results.Header.ColumnTypes != null && index < results.Header.ColumnTypes.Count ? results.Header.ColumnTypes[index] : "string";
                    object value = row[index] == null ? null : UserQueryNamedParameterUtil.DeserializeObjValue(columnType, row[index]);
                    if (screenEvents.ProtectedFields.ContainsKey(columns[index]))
                    {
                        screenEvents.ProtectedFields[columns[index]] = value;
                    }
                    else
                    {
                        targetScreen.Customization_SetFieldValue(columns[index], value);
                    }
                }
            }
            return result;
        }

        private static void AddMissing(Dictionary<string, object> values, Dictionary<string, object> more)
        {
            if (more == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> value in more)
            {
                if (!values.ContainsKey(value.Key))
                {
                    values.Add(value.Key, value.Value);
                }
            }
        }

        /// <summary>
        /// Reads the properties marked CustomExposedProperty on the given objects that are offered
        /// on the screen. The first property found under a name wins.
        /// </summary>
        public Dictionary<string, object> GetALObjectValuesByAttributes(object[] alObjects, string screenID)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (object alObject in alObjects.Where(o => o != null))
            {
                foreach (PropertyInfo property in alObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    foreach (CustomExposedPropertyAttribute attribute in property.GetCustomAttributes(typeof(CustomExposedPropertyAttribute), true))
                    {
                        if ((attribute.ScreenIDs == null || attribute.ScreenIDs.Contains(screenID)) && !values.ContainsKey(attribute.Name))
                        {
                            values.Add(attribute.Name, property.GetValue(alObject, null));
                        }
                    }
                }
            }
            return values;
        }
    }
}
