/*
 * Plain data carriers with public get/set properties over private fields and no logic of their
 * own. UserQueryResults pairs one UQResultRowHeader, which holds column names and types, with a
 * list of UQResultRow whose cells are strings. CustomFieldDefintion holds a list of
 * CustomValidValue key/value pairs. None of the classes initialises its fields, so lists and
 * strings stay null until a caller assigns them.
 */
using System.Collections.Generic;

namespace BxServiceCommon.Data
{
    /// <summary>
    /// A new instance reports Success as false and ErrorMessage as null until the caller sets them.
    /// </summary>
    public class UserPrintingResults
    {
        private bool success;
        public bool Success { get { return success; } set { success = value; } }
        private string errorMessage;
        public string ErrorMessage { get { return errorMessage; } set { errorMessage = value; } }
    }

    public class CustomValidValue
    {
        private string key;
        private string value;
        public string Key { get { return key; } set { key = value; } }
        public string Value {
            get {
                return value;
            }
            set {
                // "this." is required because the setter's implicit parameter, also named value,
                // hides the field here. In the getter there is no such parameter, so value there
                // means the field.
                this.value = value;
            }
        }
    }

    public class CustomFieldDefintion
    {
        private string table;
        private string field;
        private string description;
        private string fieldType;
        private int editSize;
        private int decimalPlaces;
        /// <summary>
        /// The list starts as null and is not created by the class, so readers must handle a
        /// missing list.
        /// </summary>
        private List<CustomValidValue> validValues;
        private string defaultValue;
        public string Table { get { return table; } set { table = value; } }
        public string Field { get { return field; } set { field = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string FieldType { get { return fieldType; } set { fieldType = value; } }
        public int EditSize { get { return editSize; } set { editSize = value; } }
        public int DecimalPlaces { get { return decimalPlaces; } set { decimalPlaces = value; } }
        public List<CustomValidValue> ValidValues { get { return validValues; } set { validValues = value; } }
        public string DefaultValue { get { return defaultValue; } set { defaultValue = value; } }
    }

    public class UQResultRow
    {
        /// <summary>
        /// Cells are kept only as strings. Nothing here checks the count against the header's
        /// columns.
        /// </summary>
        private List<string> values;
        public List<string> Values { get { return values; } set { values = value; } }
    }

    public class UQResultRowHeader
    {
        private List<string> columnNames;
        /// <summary>
        /// Names and types are separate lists, and no code here keeps them the same length.
        /// </summary>
        private List<string> columnTypes;
        public List<string> ColumnNames { get { return columnNames; } set { columnNames = value; } }
        public List<string> ColumnTypes { get { return columnTypes; } set { columnTypes = value; } }
    }

    public class UserQueryResults
    {
        private UQResultRowHeader header;
        private List<UQResultRow> rows;

        public UQResultRowHeader Header { get { return header; } set { header = value; } }
        public List<UQResultRow> Rows { get { return rows; } set { rows = value; } }
    }
}
