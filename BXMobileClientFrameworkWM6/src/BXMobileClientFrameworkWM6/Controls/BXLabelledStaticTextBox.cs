/*
 * A user control that shows a caption label, a read-only value label and an optional "..." button
 * in one row. Setting Value, ValueType, UoM or UoMAlignment re-renders the display text through
 * Utility.ToUIString. The Text property escapes ampersands so the label shows them literally.
 * RearrangeControls lays out the children from the control's size and runs on construction,
 * resize, parent change and label-width or button changes. The control also implements the
 * custom-field and custom-layout interfaces, and clicking it without the button shows the full
 * value in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFramework;
using BXMobileClientFramework.Utilities;


namespace BXMobileClientFrameworkWM6.Controls
{
    /// <summary>
    /// Summary description for BXLabelledStaticTextBox.
    /// </summary>
    public class BXLabelledStaticTextBox : System.Windows.Forms.UserControl, ICustomControlField, BXMobileClientFramework.Controls.ICustomLayoutControl, BXMobileClientFramework.Controls.IRemoteTextBox
    {
        /// <summary>
        /// RearrangeControls runs many times, so this flag makes sure the DPI width multiplier
        /// scales the button only once.
        /// </summary>
        private bool myCFLButtonWidthChanged;
        System.Windows.Forms.Label InnerLabel;
        System.Windows.Forms.Label InnerStaticText;
        System.Windows.Forms.Button InnerCFLButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BXMobileClientFrameworkWM6.Utilities.Types myValueType;
        private object myValue;
        private BXMobileClientFrameworkWM6.Utilities.UoMAlignment myUoMAlignment;
        private string myUoM;
        private int myLabelWidthPercent;
        private bool myTranslateCaption;
        public bool TranslateCaption
        {
            get { return myTranslateCaption; }
            set { myTranslateCaption = value; }
        }

        public BXLabelledStaticTextBox()
        {
            myValueType = Utilities.Types.String;
            myUoMAlignment = Utilities.UoMAlignment.PostFixWithSpace;
            myUoM = null;
            myLabelWidthPercent = 30;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Must run after InitializeComponent, because the inner controls are created there.
            RearrangeControls();
            myTranslateCaption = true;
        }

        /// <summary>
        /// Example at the default 204 px width and 30 percent: the label is 204*30/100 = 61 px wide
        /// (integer division), and the value starts at 62 with a width of 204-61-2 = 141.
        /// </summary>
        void RearrangeControls()
        {
            InnerCFLButton.Visible = CFLButtonEnabled;
            // On the first call the left edge is computed from the button's width before the DPI
            // width scaling below.
            InnerCFLButton.Left = Width - (int)(InnerCFLButton.Width * MainForm.DPICFLButtonMultiplier);
            if (MainForm.DPICFLWidthMultiplier != 1 && !myCFLButtonWidthChanged)
            {
                InnerCFLButton.Width = (int)(InnerCFLButton.Width * MainForm.DPICFLWidthMultiplier);
                myCFLButtonWidthChanged = true;
            }
            InnerCFLButton.Height = Height;

            InnerLabel.Width = Width * LabelWidthPercent / 100;
            InnerLabel.Height = Height - 2;

            InnerStaticText.Left = InnerLabel.Width + 1;
            InnerStaticText.Width = Width - InnerLabel.Width - 2;
            InnerStaticText.Height = Height - 2;
            this.Invalidate();
        }
        /// <summary>
        /// Attaches the handler to every child present at subscription time, so clicks on the inner
        /// labels or button also raise it. InitializeComponent subscribes the internal click
        /// handler this way after adding the children, so the "..." button triggers that handler
        /// too.
        /// </summary>
        public new event System.EventHandler Click
        {
            add
            {
                base.Click += value;
                foreach (System.Windows.Forms.Control c in this.Controls)
                    c.Click += value;
            }
            remove
            {
                base.Click -= value;
                foreach (System.Windows.Forms.Control c in this.Controls)
                    c.Click -= value;
            }
        }

        /// <summary>
        /// Draws a one-pixel grey frame just outside the value label.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen p = new Pen(Color.FromArgb(100, 100, 100)))
                e.Graphics.DrawRectangle(p,
                    this.InnerStaticText.Left - 1,
                    this.InnerStaticText.Top - 1,
                    this.InnerStaticText.Width + 1,
                    this.InnerStaticText.Height + 1);
        }

        /// <summary>
        /// Goes through the Text setter, so the formatted value gets its ampersands escaped.
        /// </summary>
        void UpdateText()
        {
            this.Text = BXMobileClientFrameworkWM6.Utilities.Utility.ToUIString(this.Value, this.ValueType, this.UoMAlignment, this.UoM);
        }

        public void SetCaptionWithoutTranslate(string caption)
        {
            InnerLabel.Text = caption;
        }

        public BXMobileClientFrameworkWM6.Utilities.Types ValueType
        {
            get { return myValueType; }
            set
            {
                myValueType = value;
                if (InnerStaticText != null)
                    InnerStaticText.TextAlign = GetContentAlignment(Utilities.Utility.GetHorizontalAlignmentForType(myValueType));
                UpdateText();
            }
        }
        public BXMobileClientFrameworkWM6.Utilities.UoMAlignment UoMAlignment
        {
            get { return myUoMAlignment; }
            set { myUoMAlignment = value; UpdateText(); }
        }
        public string UoM
        {
            get { return myUoM; }
            set { myUoM = value; UpdateText(); }
        }

        public string Caption
        {
            get { return InnerLabel.Text; }
            // Translation is applied when the caption is set, so the getter returns the displayed
            // text, not the original key.
            set { InnerLabel.Text = myTranslateCaption ? Utilities.Translator.GetTranslatedText(value) : value; }
        }

        /// <summary>
        /// Labels treat a single &amp; as a mnemonic prefix, so the setter doubles it and the
        /// getter undoes that: "A&amp;B" is stored as "A&amp;&amp;B" and read back as "A&amp;B".
        /// Text is independent of Value, so setting Text leaves Value unchanged, and a later Value,
        /// ValueType, UoM or UoMAlignment change overwrites it.
        /// </summary>
        public override string Text
        {
            get
            {
                return InnerStaticText.Text == null ? null : InnerStaticText.Text.Replace("&&", "&");
            }
            set
            {
                InnerStaticText.Text = value;
                if (InnerStaticText.Text != null)
                    InnerStaticText.Text = InnerStaticText.Text.Replace("&", "&&");
            }
        }
        public object Value
        {
            get { return myValue; }
            set { myValue = value; UpdateText(); }
        }

        public ContentAlignment TextAlign
        {
            get { return InnerStaticText.TextAlign; }
            set { InnerStaticText.TextAlign = value; }
        }

        /// <summary>
        /// Percentage of the control's width given to the caption; it is applied at once through
        /// RearrangeControls.
        /// </summary>
        public int LabelWidthPercent
        {
            get { return myLabelWidthPercent; }
            set
            {
                myLabelWidthPercent = value;
                RearrangeControls();
            }
        }

        /// <summary>
        /// Hides the base Name and renames the children with prefixes, e.g. "Qty" gives "stQty",
        /// "lbQty" and "cflQty". InitializeComponent's own Name assignment goes through this setter
        /// too.
        /// </summary>
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                this.InnerStaticText.Name = "st" + value;
                this.InnerLabel.Name = "lb" + value;
                this.InnerCFLButton.Name = "cfl" + value;
            }
        }

        /// <summary>
        /// Backing delegate for CFLClick; the add and remove accessors are synchronized.
        /// </summary>
        private EventHandler myCFLClick;

        public event EventHandler CFLClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                myCFLClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                myCFLClick -= value;
            }
        }

        private bool myCFLButtonEnabled;
        /// <summary>
        /// Shows or hides the "..." button through RearrangeControls, and also stops the
        /// click-to-message-box behaviour.
        /// </summary>
        public bool CFLButtonEnabled
        {
            get { return myCFLButtonEnabled; }
            set
            {
                myCFLButtonEnabled = value;
                RearrangeControls();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        /// <summary>
        /// The children are added before this control's Click subscription, so the new Click event
        /// also wires BXLabelledStaticTextBox_Click onto each child.
        /// </summary>
        private void InitializeComponent()
        {
            this.InnerLabel = new System.Windows.Forms.Label();
            this.InnerStaticText = new System.Windows.Forms.Label();
            this.InnerCFLButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InnerLabel
            // 
            this.InnerLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(247)), ((System.Byte)(247)), ((System.Byte)(247)));
            this.InnerLabel.ForeColor = System.Drawing.Color.Black;
            this.InnerLabel.Location = new System.Drawing.Point(0, 2);
            this.InnerLabel.Name = "InnerLabel";
            this.InnerLabel.Size = new System.Drawing.Size(52, 18);
            // 
            // InnerStaticText
            // 
            this.InnerStaticText.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(231)), ((System.Byte)(231)));
            this.InnerStaticText.ForeColor = System.Drawing.Color.Black;
            this.InnerStaticText.Location = new System.Drawing.Point(64, 1);
            this.InnerStaticText.Name = "InnerStaticText";
            this.InnerStaticText.Size = new System.Drawing.Size(140, 19);
            // 
            // InnerCFLButton
            // 
            this.InnerCFLButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(29)), ((System.Byte)(75)));
            this.InnerCFLButton.ForeColor = System.Drawing.Color.White;
            this.InnerCFLButton.Location = new System.Drawing.Point(177, 0);
            this.InnerCFLButton.Name = "InnerCFLButton";
            this.InnerCFLButton.Size = new System.Drawing.Size(24, 21);
            this.InnerCFLButton.TabIndex = 3;
            this.InnerCFLButton.TabStop = false;
            this.InnerCFLButton.Text = "...";
            this.InnerCFLButton.Click += new System.EventHandler(this.InnerCFLButton_Click);
            // 
            // BXLabelledStaticTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(247)), ((System.Byte)(247)), ((System.Byte)(247)));
            this.Controls.Add(this.InnerCFLButton);
            this.Controls.Add(this.InnerStaticText);
            this.Controls.Add(this.InnerLabel);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "BXLabelledStaticTextBox";
            this.Size = new System.Drawing.Size(204, 21);
            this.Click += new System.EventHandler(this.BXLabelledStaticTextBox_Click);
            this.Resize += new System.EventHandler(this.BXLabelledStaticTextBox_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// base.OnResize raises Resize, whose handler sets the value height to Height, and
        /// RearrangeControls then sets it to Height-2, so the final value is Height-2.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RearrangeControls();
        }

        /// <summary>
        /// Any alignment value not listed falls back to TopLeft.
        /// </summary>
        private ContentAlignment GetContentAlignment(System.Windows.Forms.HorizontalAlignment hAlignment)
        {
            switch (hAlignment)
            {
                case HorizontalAlignment.Center: return ContentAlignment.TopCenter;
                case HorizontalAlignment.Left: return ContentAlignment.TopLeft;
                case HorizontalAlignment.Right: return ContentAlignment.TopRight;
            }
            // Default
            return ContentAlignment.TopLeft;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            RearrangeControls();
        }

        /// <summary>
        /// Raises CFLClick with this control, not the inner button, as sender.
        /// </summary>
        private void InnerCFLButton_Click(object sender, EventArgs e)
        {
            if (myCFLClick != null)
                myCFLClick(this, e);
        }

        /// <summary>
        /// Raises CFLClick from code even while the button is hidden.
        /// </summary>
        public void PerformCFLClick()
        {
            InnerCFLButton_Click(this, new EventArgs());
        }

        /// <summary>
        /// Shows the unescaped value with the caption as title. It does nothing when the value is
        /// empty or the button is enabled.
        /// </summary>
        private void BXLabelledStaticTextBox_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.Text))
                return;
            if (CFLButtonEnabled)
                return;
            MessageBox.Show(this.Text, this.InnerLabel.Text);
        }

        #region ICustomControlField Members

        public string CustomFieldName
        {
            get { return this.Name; }
        }

        public object GetCustomValue()
        {
            return this.CustomValue;
        }

        public void SetCustomValue(object val)
        {
            this.CustomValue = val;
        }

        public void ControlValidated()
        {
            // do nothing
        }

        /// <summary>
        /// Round-trips through the displayed string: the getter returns the formatted text, not
        /// Value, and non-null input is stored through ToString.
        /// </summary>
        private object CustomValue
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = (value == null) ? null : value.ToString();
            }
        }

        /// <summary>
        /// Assignments are ignored, so the control stays read-only.
        /// </summary>
        public bool? CustomReadonly
        {
            // just do nothing
            set { }
        }

        private bool? myCustomVisible;
        /// <summary>
        /// Only stored here; it takes effect when SetCustomVisibility is called.
        /// </summary>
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

        /// <summary>
        /// Turns translation off for this and all later Caption assignments.
        /// </summary>
        public string CustomLabel
        {
            set
            {
                this.TranslateCaption = false;
                this.Caption = value;
            }
        }

        /// <summary>
        /// Can only hide the control: null or true leaves Visible unchanged, and it never shows it
        /// again.
        /// </summary>
        public void SetCustomVisibility()
        {
            if (CustomVisible != null && !CustomVisible.Value)
            {
                this.Visible = false;
            }
        }

        #endregion

        private void BXLabelledStaticTextBox_Resize(object sender, EventArgs e)
        {
            InnerStaticText.Height = this.Height;
        }

        private CustomLayoutData layout;

        #region ICustomLayoutControl Members

        /// <summary>
        /// Percentages are taken from Parent's size at the moment of assignment, so Parent must be
        /// set whenever any percentage is given. Example: parent width 240 and LeftPercent 10 give
        /// Left 24. Setting Height or Width triggers a relayout through OnResize, and null leaves
        /// the bounds unchanged.
        /// </summary>
        public BXMobileClientFramework.Utilities.CustomLayoutData LayoutData
        {
            get
            {
                return layout;
            }
            set
            {
                layout = value;
                if (layout != null)
                {
                    if (layout.LeftPercent != null)
                        Left = Parent.Width * layout.LeftPercent.Value / 100;
                    if (layout.TopPercent != null)
                        Top = Parent.Height * layout.TopPercent.Value / 100;
                    if (layout.HeightPercent != null)
                        Height = Parent.Height * layout.HeightPercent.Value / 100;
                    if (layout.WidthPercent != null)
                        Width = Parent.Width * layout.WidthPercent.Value / 100;
                }
            }
        }

        #endregion

    }

}
