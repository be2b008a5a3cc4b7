/*
 * Declares a control that offers a list of string key/value choices and has a name identifier. It
 * can apply one chosen pair or fall back to a default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFramework.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.Controls;

namespace ScanControls.Controls
{
    public interface IChooseFromListControl
    {
        List<KeyValuePair<String, String>> SelectableValues { get; set; }
        /// <summary>
        /// A string identifier for this control
        /// (IsPay,1)
        /// </summary>
        String NameOfControl { get; }
        void SetCustomValidValue(KeyValuePair<string, string> validValues);
        void SetDefaultValidValue();
    }
}
