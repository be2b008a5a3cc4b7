namespace AppLogicBaseCustomization
{
    /// <summary>
    /// The result type of a customization event.
    /// </summary>
    public enum CustomizationEventResultType
    {
        ///<summary>
        ///Success is used to indicate that the event was run successfuly, and to continue as planned
        ///</summary>
        Success = 0,

        ///<summary>
        ///Error is used to indicate that you are stopping the current flow because of a problem
        ///</summary>
        Error = 1,

        ///<summary>
        ///Success with a warning text
        ///</summary>
        SuccessWithWarningText = 2,

        ///<summary>
        ///Success with an information text
        ///</summary>
        SuccessWithInformationText = 3,

        /// <summary>
        /// Success with an information messagebox.
        /// </summary>
        SuccessWithInformationMessageBox = 4,

        /// <summary>
        /// Success with a warning messagebox.
        /// </summary>
        SuccessWithWarningMessageBox = 5,

        /// <summary>
        /// Error with an error messagebox.
        /// </summary>
        ErrorWithMessageBox = 6,

        /// <summary>
        /// A yes/no messagebox.
        /// </summary>
        YesNoMessageBox = 7
    }
}
