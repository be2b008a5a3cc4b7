/*
 * Declares a row-based list contract with row count, focused index and per-row column lookup. It
 * also declares a delegate that takes a BXDataRepeater and a control-and-event name and returns
 * strings.
 */
using System.Collections.Generic;

namespace BXMobileClientFrameworkWM6.Controls
{
    public delegate List<string> CustomInternalDataEventHandlerDelegate(BXDataRepeater sender, string controlAndEventName);

    public interface IRemoteList
    {
        string CustomFieldName { get; }
        int FocusedIndex { get; set; }
        int RowCount { get; }
        bool ColumnExists(string columnID);
        object GetFieldData(int row,string columnID);
    }
}
