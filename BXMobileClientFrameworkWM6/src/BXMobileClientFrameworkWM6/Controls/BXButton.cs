/*
 * Extends the standard button so that a caption is translated as it is set, unless TranslateText
 * is off. Each click goes through two custom event hooks: the first can cancel the click, and the
 * second runs after the Click handlers. The button also serves as a custom field whose value is
 * its caption. It can be placed and sized as a percentage of its parent through LayoutData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BXMobileClientFramework.Utilities;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXButton : Button, ICustomControlEvent, ICustomControlField, BXMobileClientFramework.Controls.ICustomLayoutControl
    {
        /// <summary>
        /// Hook names are the control Name plus these suffixes; for Name "btnOk" ListCustomEvents
        /// returns "btnOk_click" and "btnOk_click_after".
        /// </summary>
        protected const string EVENTSUFFIX_CLICK = "_click";
        protected const string EVENTSUFFIX_CLICKAFTER = "_click_after";
        private bool myTranslateText;

        #region Member Variables
        private CustomLayoutData myLayout;
        #endregion

        /// <summary>
        /// Because this is declared with new rather than override, code holding the control as a
        /// Button or Control still reaches the base setter. The constructors also write
        /// base.BackColor directly.
        /// </summary>
        public new Color BackColor
        {
           get { return base.BackColor;  }           
            set
            {
                //Cannot set BackColor, it is overriden by style.
            }
        }
        /// <summary>
        /// The getter returns the stored text, which is already translated. As with BackColor,
        /// setting Text through a Control reference bypasses the translation.
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = myTranslateText ? Translator.GetTranslatedText(value) : value;
            }
        }

        public bool IsAccessible { get; set; }

        public bool TranslateText
        {
            get
            {
                return myTranslateText;
            }
            set
            {
                myTranslateText = value;
            }
        }

        /// <summary>
        /// Chains to the default constructor first, so these colors replace its defaults while
        /// keeping the bold font and translation.
        /// </summary>
        public BXButton(Color backColor, Color foreColor) : this()
        {
            base.BackColor = backColor;
            base.ForeColor = foreColor;
        }
        public BXButton() 
        {
            base.BackColor = ControlDefaults.ButtonBackColor;
            base.ForeColor = ControlDefaults.ButtonForeColor;
            // Keeps the current font face and size and only switches the style to bold.
            base.Font = new Font(base.Font.Name, base.Font.Size, FontStyle.Bold);
            myTranslateText = true;
        }

        /// <summary>
        /// This is just used to update the caption of Accept/Cancel buttons at runtime.
        /// </summary>
        /// <param name="caption"></param>
        public void SetCaptionWithoutTranslate(string caption)
        {
            // Unlike CustomLabel, this leaves TranslateText unchanged, so later Text assignments
            // are still translated.
            base.Text = caption;
        }

        /// <summary>
        /// Calls base.OnClick directly because the OnClick override routes back here; calling
        /// OnClick would recurse. The using block disposes the timer on every return path.
        /// </summary>
        public void PerformClick(EventArgs e)
        {            
            using (BenchmarkTimer timer = new BenchmarkTimer(this, "Click", Text, null))
            {
                // A handler that returns false cancels the click, so neither the Click handlers
                // nor the after hook run.
                if (CustomEventHandler != null && !CustomEventHandler(this, Name + EVENTSUFFIX_CLICK)) return;

                timer.Partial("Pre");
                base.OnClick(e);
                timer.Partial("End");

                if (CustomEventHandler != null && !CustomEventHandler(this, Name + EVENTSUFFIX_CLICKAFTER)) return;
            }
        }

        #region ICustomControlEvent Members

        public CustomEventHandlerDelegate CustomEventHandler { get; set; }

        public List<String> ListCustomEvents()
        {
            return new List<String>() { Name + EVENTSUFFIX_CLICK, Name + EVENTSUFFIX_CLICKAFTER };
        }

        #endregion

        #region ICustomControlField Members

        public void CustomClick()
        {
            PerformClick(new EventArgs());
        }
        /// <summary>
        /// Routes ordinary clicks through PerformClick so user clicks also pass through both hooks.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            PerformClick(e);
        }

        public string CustomFieldName
        {
            get 
            {
                return Name;
            }
        }

        public object GetCustomValue()
        {
            return CustomValue;
        }

        public void SetCustomValue(object val)
        {
            CustomValue = val;
        }

        public void ControlValidated()
        {
            //Not needed
        }

        private object CustomValue
        {
            get { return Text; }
            // A null value clears the caption. Any other value goes through ToString and the Text
            // setter, so it is translated while TranslateText is on.
            set { Text = value == null ? null : value.ToString(); }
        }

        public Nullable<bool> CustomReadonly
        {
            set
            {
            }
        }

        /// <summary>
        /// Only an explicit false has an effect, and SetCustomVisibility only ever hides the
        /// button; null or true never shows it again.
        /// </summary>
        public Nullable<bool> CustomVisible { private get; set; }

        public string CustomLabel
        {
            set
            {
                // Turns translation off for good, so every later Text assignment is also left
                // untranslated.
                TranslateText = false;
                Text = value;
            }
        }

        public void SetCustomVisibility()
        {
            if (CustomVisible.HasValue && !CustomVisible.Value)
                Visible = false;
        }
        #endregion

        #region ICustomLayoutControl Members

        public CustomLayoutData LayoutData
        {
            get
            {
                return myLayout;
            }
            // Percentages are multiplied before dividing. A parent 240 wide with LeftPercent 25
            // gives Left 240 * 25 / 100 = 60. Parent must be set whenever any percentage is given.
            set
            {
                myLayout = value;
                if (myLayout != null)
                {
                    if (myLayout.LeftPercent != null) Left = Parent.Width * (int)myLayout.LeftPercent / 100;
                    if (myLayout.TopPercent != null) Top = Parent.Height * (int)myLayout.TopPercent / 100;
                    if (myLayout.WidthPercent != null) Width = Parent.Width * (int)myLayout.WidthPercent / 100;
                    // Replaces the font with one of the given size and keeps its face and style.
                    if (myLayout.FontSize != null) this.Font = new System.Drawing.Font(this.Font.Name, (float)myLayout.FontSize, this.Font.Style);
                }
            }
        }

        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ForeColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }


    }

}
