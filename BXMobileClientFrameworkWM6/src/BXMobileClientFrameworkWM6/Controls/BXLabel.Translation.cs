/*
 * BXLabel is a Label whose Text setter passes assigned text through Translator.GetTranslatedText
 * while TranslateText is on, which the constructor makes the default. BackColor is hidden by a
 * property that keeps the base Label color, and components is released on disposing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
    public partial class BXLabel:Label
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BXLabel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ForeColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);

        }
        #endregion

        #region Clean up any resources being used.

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Assignments through a BXLabel-typed reference are discarded, while the getter still
        /// reports the base Label color.
        /// </summary>
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {

            }
        }
        private bool myTranslateText;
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

        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Translation happens once, on assignment, so the getter returns the translated
                // string, and turning TranslateText off later does not bring back the text that
                // was assigned.
                base.Text = myTranslateText ? Translator.GetTranslatedText(value) : value;
            }
        }

        public BXLabel()
        {
            // Translation is on by default, so TranslateText must be set to false before assigning
            // any Text that has to stay literal.
            myTranslateText = true;
        }
    }
}
