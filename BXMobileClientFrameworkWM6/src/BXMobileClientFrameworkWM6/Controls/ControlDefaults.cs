/*
 * Holds shared naming and color defaults for the controls. The string constants are prefixes for
 * inner control names and IDs for the data repeater navigation buttons. The colors are set once in
 * the static constructor and are read-only outside it. OKMENUBUTTON_ID is a static field, not a
 * constant, so it can be reassigned at runtime.
 */
using System.Drawing;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class ControlDefaults
    {
        /// <summary>
        /// These short prefixes are prepended to names given to inner checkbox, textbox, label, CFL
        /// button and static-text controls.
        /// </summary>
        public const string INNER_CHECKBOX_PREFIX = "cb";
        public const string INNER_TEXTBOX_PREFIX = "tb";
        public const string INNER_LABEL_PREFIX = "lb";
        public const string INNER_CFLBUTTON_PREFIX = "cfl";
        public const string INNER_STATICTEXT_PREFIX = "st";
        public const string TESTMENUBUTTON_PREFIX = "mnbt";
        
        // The IDs of the data repeater navigation buttons.
        public const string TESTDATAREPEATERBUTTON_SELECTFIRST = "btDataRepeaterSelectFirst";
        public const string TESTDATAREPEATERBUTTON_SELECTLAST = "btDataRepeaterSelectLast";
        public const string TESTDATAREPEATERBUTTON_MOVEDOWN = "btDataRepeaterMoveDown";
        public const string TESTDATAREPEATERBUTTON_MOVEUP = "btDataRepeaterMoveUp";

        // The ID of the OK Menu Button
        public static int OKMENUBUTTON_ID = 0;

        /// <summary>
        /// The private setters mean these colors can only change inside this class.
        /// </summary>
        public static Color ControlDisabledBackground { get; private set;  }
        public static Color ControlText { get; private set; }
        public static Color ControlBackground { get; private set; }
        public static Color ControlCFLBackground { get; private set; }
        public static Color ButtonBackColor { get; private set; }
        public static Color ButtonForeColor { get; private set; }
        public static Color DataRepeaterElement { get; private set; }
        public static Color DataRepeaterFocusedElement { get; private set; }

        /// <summary>
        /// Several values match colors set elsewhere: ControlBackground is the 247 grey of the
        /// panel and check box, and DataRepeaterElement equals the disabled grey (231).
        /// </summary>
        static ControlDefaults()
        {
            ControlBackground = Color.FromArgb(247, 247, 247);
            ControlDisabledBackground = Color.FromArgb(231, 231, 231);
            ControlCFLBackground = Color.FromArgb(201, 220, 233);
            ControlText = Color.FromArgb(0, 0, 0);
            ButtonBackColor = Color.FromArgb(35, 29, 75);
            ButtonForeColor = Color.FromArgb(255, 255, 255);
            DataRepeaterElement = Color.FromArgb(231, 231, 231);
            DataRepeaterFocusedElement = Color.FromArgb(123, 210, 178);
        }
    }
}
