namespace BXMobileClientFrameworkWM6.Controls
{
    /// <summary>
    /// A field that a customisation layer reads, writes and restyles by name.
    /// </summary>
    public interface ICustomControlField
    {
        /// <summary>
        /// string value.  N.b. if it is a select control, implementor should return '-1' 
        /// for cases when 'set null' is not an option.
        /// </summary>
        string CustomFieldName { get; }

        /// <summary>
        /// object type is {string, bool, int, double, null}
        /// </summary>
        /// <returns></returns>
        object GetCustomValue();

        /// <summary>
        /// object type is {string, bool, int, double, null}
        /// </summary>
        void SetCustomValue(object val);

        /// <summary>
        /// These properties can only be set, so implementers decide what to keep. Visibility takes
        /// effect only when SetCustomVisibility is called.
        /// </summary>
        bool? CustomReadonly {set; }
        bool? CustomVisible {set; }
        string CustomLabel { set; }
        void SetCustomVisibility();
        void ControlValidated();      
    }
}
