using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BXMobileClientFrameworkWM6.Controls
{
    /// <summary>
    /// Represents a BX Style Labelled TextBox UI element with separator.
    /// </summary>
    public class BXLabelledSeparatorTextBox : BXLabelledTextBox
    {
        #region Fields
        private System.ComponentModel.IContainer components = null;
        private string mySeparator;
        private bool myIsRemoveSeparator;
        private System.Windows.Forms.Label InnerStaticText;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the separator.
        /// </summary>
        public string Separator
        {
            get { return mySeparator; }
            set { mySeparator = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the separator and what follows it are removed.
        /// </summary>
        public bool IsRemoveSeparator
        {
            get { return myIsRemoveSeparator; }
            set { myIsRemoveSeparator = value; }
        }

        /// <summary>
        /// Gets  or set a value indicating whether the control is enabled.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                RefreshInnerControls();
            }
        }

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        public override string Text
        {
            // With removal on, only the part before the first separator comes back, leading spaces
            // dropped; TextFull always returns the stored value.
            get { return myIsRemoveSeparator ? RemoveSeparator(base.Text) : base.Text; }
            // Writes the same value to the label shown while disabled, so both displays stay in
            // step.
            set { base.Text = InnerStaticText.Text = value; }
        }

        public string TextFull
        {
            get { return base.Text; }
        }

        private TextBox InnerTextBox
        {
            get { return GetInnerTextBox(); }
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="BXLabelledSeparatorTextBox"/> class.
        /// </summary>
        public BXLabelledSeparatorTextBox() : base()
        {
            // Defaults: separator from ITEM_SEPARATOR and removal switched on.
            mySeparator = ITEM_SEPARATOR;
            myIsRemoveSeparator = true;
            this.InitializeComponent();

            this.RefreshInnerControls();
            // Re-run after validation so the static label picks up size and position changes of
            // the inner text box.
            TextBoxValidating += (obj, sender) => this.RefreshInnerControls();

        }

        /// <summary>
        /// Null, empty or all-space input returns an empty string. Example with separator " - ": "
        /// A12 - Pump" gives "A12". Without a separator the text comes back with only leading
        /// spaces trimmed.
        /// </summary>
        private string RemoveSeparator(string code)
        {
            if (string.IsNullOrEmpty(code) || code.ToCharArray().All(ch => ch == ' '))
                return string.Empty;

            //remove spaces at the beginning
            while (code[0] == ' ')
                code = code.Substring(1, code.Length - 1);

            if (code.Contains(this.Separator))
                code = code.Substring(0, code.IndexOf(this.Separator));

            return code;
        }

        /// <summary>
        /// Changes inner TextBox and InnerStaticText controls appearance depending if BXLabelledSeparatorTextBox is enabled or disabled.
        /// </summary>
        private void RefreshInnerControls()
        {
            // Disabled state shows the value as plain text in a label over the text box instead of
            // the box itself.
            if(!this.Enabled)
            {
                this.InnerTextBox.BorderStyle = BorderStyle.FixedSingle;
                this.InnerStaticText.Show();
            }
            else
            {
                this.InnerStaticText.Hide();
            }

            // Label is two pixels smaller than the box in each direction, clamped at zero, so the
            // box border stays visible around it.
            int width = this.InnerTextBox.Size.Width - 2;
            int height = this.InnerTextBox.Size.Height - 2;
            InnerStaticText.Size = new Size((width < 0) ? 0 : width, (height < 0) ? 0 : height);

            // Horizontal position follows the screen width, e.g. a 240-pixel screen gives 240 /
            // 3.42 + 1 = 71; the vertical offset of one pixel matches the border.
            InnerStaticText.Location = new Point((int)((Screen.PrimaryScreen.Bounds.Width / 3.42) + 1),
                this.InnerTextBox.Location.Y + 1);
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.InnerStaticText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // InnerStaticText
            // 
            this.InnerStaticText.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left));
            this.InnerStaticText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.InnerStaticText.ForeColor = System.Drawing.Color.Black;
            this.InnerStaticText.Location = new System.Drawing.Point(83, 1);
            this.InnerStaticText.Name = "InnerStaticText";
            this.InnerStaticText.Size = new System.Drawing.Size(191, 19);
            // 
            // BXLabelledSeparatorTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.InnerStaticText);
            this.ForeColor = System.Drawing.Color.Black;
            this.MultiLine = true;
            this.Name = "BXLabelledSeparatorTextBox";
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
}
