/*
 * A check box used as a custom form field. Text assigned through this class is translated first,
 * while SetCaptionWithoutTranslate sets it verbatim. The field value is "Y" when checked and "N"
 * otherwise. CustomVisible only takes effect when SetCustomVisibility is called. LayoutData places
 * and sizes the box as percentages of its Parent.
 */
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileClientFramework.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXLabelledCheckBox : CheckBox, ICustomControlField
    {
        private CustomLayoutData myLayout = null;
        /// <summary>
        /// Because this hides rather than overrides Text, only code that holds a BXLabelledCheckBox
        /// reference gets translation. Setting Text through a Control reference skips it.
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = Translator.GetTranslatedText(value);
            }
        }
        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ForeColor = System.Drawing.Color.Black;
        }

        public void SetCaptionWithoutTranslate(string caption)
        {
            base.Text = caption;
        }

        #region ICustomControlField methods

        public string CustomFieldName
        {
            get
            {
                return base.Name;
            }
        }

        public object GetCustomValue()
        {
            return CustomValue;
        }
        public void SetCustomValue(object val)
        {
        }
        public void ControlValidated()
        {
            // do nothing
        }

        private object CustomValue
        {
            get
            {
                // Returns strings, not a bool: true gives "Y" and false gives "N".
                return Checked ? "Y" : "N";
            }           
        }

        public bool? CustomReadonly
        {
            set
            {
            }
        }

        private bool? myCustomVisible = null;
        public bool? CustomVisible
        {
            private get
            {
                return myCustomVisible;
            }
            set
            {
                myCustomVisible = value;
            }
        }

        public string CustomLabel
        {
            set
            {
                Text = value;
            }
        }

        public void SetCustomVisibility()
        {
            // This can only hide the box. A value of null or true leaves visibility as it is, so a
            // hidden box is not shown again.
            if (CustomVisible.HasValue && !CustomVisible.Value) base.Visible = false;          
        }

        #endregion

        public CustomLayoutData LayoutData
        {
            get
            {
                return myLayout;
            }
            set
            {
                myLayout = value;

                if (myLayout != null)
                {
                    // Uses the same percentage placement as the value element, with Parent
                    // required and integer truncation; no font is changed.
                    if (myLayout.LeftPercent.HasValue) this.Left = Parent.Width * myLayout.LeftPercent.Value / 100;
                    if (myLayout.TopPercent.HasValue) this.Top = Parent.Height * myLayout.TopPercent.Value / 100;
                    if (myLayout.HeightPercent.HasValue) this.Height = Parent.Height * myLayout.HeightPercent.Value / 100;
                    if (myLayout.WidthPercent.HasValue) this.Width = Parent.Width * myLayout.WidthPercent.Value / 100;
                }
            }
        }
    }
}
