/*
 * A composite control that pairs a caption label with a text box and can also show a grey
 * read-only label in place of the box and a choose-from-list button. A typed Value is formatted
 * into the text whenever Value, ValueType, UoM or UoMAlignment changes. When the box validates,
 * the text is parsed back into Value by ValueType and then passed to the custom "_validate"
 * handler, which can cancel validation. The "_validate_after" handler runs once validation has
 * passed. In ForValidValue mode the text holds "key * description", Text reads back only the key,
 * the editable box stays hidden and the list button appears, and loading values or defaults is
 * handed to the custom handler by event name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFramework.Controls;
using BXMobileClientFramework.Utilities;
using BXMobileClientFramework.UI;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXLabelledTextBox : UserControl, ICustomControlEvent, ICustomControlField, ICustomLayoutControl, IRemoteTextBox, ScanControls.Controls.IChooseFromListControl
    {
        /// <summary>
        /// Joins a key and its description in valid-value mode; GetText cuts at the first
        /// occurrence, so "A1 * Red" reads back as "A1".
        /// </summary>
        protected const string ITEM_SEPARATOR = " * ";
        /// <summary>
        /// Appended to Name to form the custom event names, e.g. Name "Qty" gives "Qty_validate"
        /// and "Qty_validate_after".
        /// </summary>
        protected const string EVENTSUFFIX_VALIDATE = "_validate";
        protected const string EVENTSUFFIX_VALIDATEAFTER = "_validate_after";

        private System.ComponentModel.IContainer components = null;
        private Label InnerLabel;
        private Label InnerExtraLabel;
        private TextBox InnerTextBox;
        private Button InnerCFLButton;
        /// <summary>
        /// One-shot timer that selects all text 50 ms after it starts; it turns itself off after
        /// one tick and is restarted on each focus.
        /// </summary>
        private Timer myTimer;

        /// <summary>
        /// The timer is stopped and disposed whatever the value of disposing, and components is
        /// disposed only on the disposing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (myTimer != null)
            {
                myTimer.Enabled = false;
                myTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The sizes and positions set here are only a starting layout, because RearrangeControls
        /// overwrites them from the control width; InnerExtraLabel sits on top of the text box and
        /// stays hidden until Enabled is set false.
        /// </summary>
        private void InitializeComponent()
        {
            this.InnerLabel = new Label();
            this.InnerExtraLabel = new Label();
            this.InnerTextBox = new TextBox();
            this.InnerCFLButton = new Button();
            this.SuspendLayout();
            // 
            // InnerLabel
            // 
            this.InnerLabel.ForeColor = Color.Black;
            this.InnerLabel.Location = new Point(0, 2);
            this.InnerLabel.Name = "InnerLabel";
            this.InnerLabel.Size = new Size(52, 18);
            // 
            // InnerTextBox
            // 
            this.InnerTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.InnerTextBox.BackColor = Color.White;
            this.InnerTextBox.ForeColor = Color.Black;
            this.InnerTextBox.Location = new Point(64, 0);
            this.InnerTextBox.Multiline = true;
            this.InnerTextBox.Name = "InnerTextBox";
            this.InnerTextBox.Size = new Size(140, 21);
            this.InnerTextBox.TabIndex = 1;
            this.InnerTextBox.TextChanged += new EventHandler(this.InnerTextBox_TextChanged);
            this.InnerTextBox.Validated += new EventHandler(this.InnerTextBox_Validated);
            this.InnerTextBox.GotFocus += new EventHandler(this.InnerTextBox_Enter);
            this.InnerTextBox.KeyDown += new KeyEventHandler(this.InnerTextBox_KeyDown);
            this.InnerTextBox.KeyPress += new KeyPressEventHandler(this.InnerTextBox_KeyPress);
            this.InnerTextBox.EnabledChanged += new EventHandler(this.InnerTextBox_EnabledChanged);
            this.InnerTextBox.Validating += new CancelEventHandler(this.InnerTextBox_Validating);
            // 
            // InnerExtraLabel
            // 
            this.InnerExtraLabel.BackColor = Color.FromArgb(231, 231, 231);
            this.InnerExtraLabel.ForeColor = Color.Black;
            this.InnerExtraLabel.Location = new Point(64, 1);
            this.InnerExtraLabel.Name = "InnerExtraLabel";
            this.InnerExtraLabel.Size = new Size(140, 19);
            this.InnerExtraLabel.Visible = false;
            // 
            // InnerCFLButton
            // 
            this.InnerCFLButton.BackColor = Color.FromArgb(35, 29, 75);
            this.InnerCFLButton.ForeColor = Color.White;
            this.InnerCFLButton.Location = new Point(177, 0);
            this.InnerCFLButton.Name = "InnerCFLButton";
            this.InnerCFLButton.Size = new Size(24, 21);
            this.InnerCFLButton.TabIndex = 2;
            this.InnerCFLButton.TabStop = false;
            this.InnerCFLButton.Text = "...";
            this.InnerCFLButton.Click += new EventHandler(this.InnerCFLButton_Click);
            // 
            // BXLabelledTextBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(247, 247, 247);
            this.Controls.Add(this.InnerCFLButton);
            this.Controls.Add(this.InnerTextBox);
            this.Controls.Add(this.InnerExtraLabel);
            this.Controls.Add(this.InnerLabel);
            this.ForeColor = Color.Black;
            this.Name = "BXLabelledTextBox";
            this.Size = new Size(204, 21);
            this.Resize += new EventHandler(this.BXLabelledTextBox_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// CFLClick fires from the button or PerformCFLClick; TextBoxValidating fires only when
        /// parsing and the custom validate handler have both accepted the text; TextBoxValueChanged
        /// fires on every text change, including ones made by code.
        /// </summary>
        public event EventHandler CFLClick;
        public event CancelEventHandler TextBoxValidating;
        public event EventHandler TextBoxValueChanged;
        public event EventHandler TextBoxKeyPressed;
        /// <summary>
        /// Read only when Caption is assigned, so changing it afterwards does not re-translate the
        /// caption already shown.
        /// </summary>
        private bool myTranslateCaption;

        public bool TranslateCaption
        {
            get { return myTranslateCaption; }
            set { myTranslateCaption = value; }
        }

        private Types myValueType;
        /// <summary>
        /// The setter realigns the box for the new type and formats the current Value again, so
        /// switching type changes the displayed text at once.
        /// </summary>
        public Types ValueType
        {
            get
            {
                return myValueType;
            }
            set
            {
                myValueType = value;
                if (InnerTextBox != null) InnerTextBox.TextAlign = Utility.GetHorizontalAlignmentForType(myValueType);
                UpdateText();
            }
        }

        private UoMAlignment myUoMAlignment;
        public UoMAlignment UoMAlignment
        {
            get
            {
                return myUoMAlignment;
            }
            set
            {
                myUoMAlignment = value;
                UpdateText();
            }
        }


        private string myUoM;
        /// <summary>
        /// Do not set favourite UoM. The main purpose to show control UoM / Currency, to business logic not use with this props!
        /// </summary>
        public string UoM
        {
            get
            {
                return myUoM;
            }
            set
            {
                myUoM = value;
                UpdateText();
            }
        }

        /// <summary>
        /// The getter returns the label text as shown, which is the translated text when
        /// translation is on.
        /// </summary>
        public string Caption
        {
            get { return InnerLabel.Text; }
            set { InnerLabel.Text = myTranslateCaption ? Translator.GetTranslatedText(value) : value; }
        }

        /// <summary>
        /// Reading goes through GetText, so in valid-value mode only the key part comes back;
        /// writing updates both the box and the grey label so the disabled view matches, but it
        /// does not touch Value until the next validation.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.GetText(InnerTextBox.Text);
            }
            set
            {
                InnerTextBox.Text = value;
                this.InnerExtraLabel.Text = value;
            }
        }

        /// <summary>
        /// Stored as given; the setter only formats it into Text. Value changes from typed text
        /// only in InnerTextBox_Validating.
        /// </summary>
        object myValue;
        public Object Value
        {
            get
            {
                return myValue;
            }
            set
            {
                myValue = value;
                UpdateText();
            }
        }

        private bool myCFLButtonEnabled;
        public bool CFLButtonEnabled
        {
            get
            {
                return myCFLButtonEnabled;
            }
            set
            {
                myCFLButtonEnabled = value;
                RearrangeControls();
            }
        }

        public char PasswordChar
        {
            get { return InnerTextBox.PasswordChar; }
            set { InnerTextBox.PasswordChar = value; }
        }

        public bool MultiLine
        {
            get { return InnerTextBox.Multiline; }
            set { InnerTextBox.Multiline = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return InnerTextBox.TextAlign; }
            set { InnerTextBox.TextAlign = value; }
        }

        /// <summary>
        /// Hides the base Enabled and is stored as the visibility of the inner text box, with the
        /// grey label shown when that box is hidden. In valid-value mode every assignment becomes
        /// false, so the box can never be shown; TabStop follows the result.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return this.InnerTextBox.Visible;
            }
            set
            {
                if (this.forValidValue)
                {
                    value = false;
                }
                this.InnerTextBox.Visible = value;
                this.InnerExtraLabel.Visible = !value;
                this.TabStop = value;
            }
        }

        public bool ReadOnly
        {
            get { return InnerTextBox.ReadOnly; }
            set { InnerTextBox.ReadOnly = value; }
        }

        public int MaxLength
        {
            get { return InnerTextBox.MaxLength; }
            set { InnerTextBox.MaxLength = value; }
        }

        /// <summary>
        /// Share of the control width given to the caption, 30 by default; a new value lays out the
        /// children again.
        /// </summary>
        private int myLabelWidthPercent;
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
        /// Renames the inner controls with prefixes as well; the custom event names sent to
        /// CustomEventHandler are built from this Name.
        /// </summary>
        public new string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
                InnerTextBox.Name = "tb" + value;
                InnerLabel.Name = "lb" + value;
                InnerCFLButton.Name = "cfl" + value;
            }
        }

        /// <summary>
        /// The fields are set before InitializeComponent and RearrangeControls so that the first
        /// layout uses the 30 percent default; assigning SelectableValues last goes through its
        /// setter and therefore lays the controls out once more.
        /// </summary>
        public BXLabelledTextBox()
        {
            this.myValueType = Types.String;
            this.myUoMAlignment = UoMAlignment.PostFixWithSpace;
            this.myUoM = null;
            this.myLabelWidthPercent = 30;
            InitializeComponent();
            RearrangeControls();

            // The timer starts enabled, so the text is selected shortly after construction even
            // before the control gets focus.
            myTimer = new Timer();
            myTimer.Interval = 50;
            myTimer.Enabled = true;
            myTimer.Tick += new EventHandler(myTimer_Tick);

            this.myTranslateCaption = true;

            this.SelectableValues = new List<KeyValuePair<string, string>>();
        }

        void myTimer_Tick(object sender, EventArgs e)
        {
            InnerTextBox.SelectAll();
            this.myTimer.Enabled = false;
        }

        /// <summary>
        /// Example: Width 204, LabelWidthPercent 30 gives a label width of 6120/100-1 = 60 and a
        /// box Left of 61; with a 24-wide button the box width is 204-61-23 = 120 and the button
        /// Left is 180, while without the button the box width is 143.
        /// </summary>
        private void RearrangeControls()
        {
            this.InnerCFLButton.Visible = this.CFLButtonEnabled;
            // The DPI multiplier is applied once per instance; the flag stops the width from
            // growing on every resize.
            if (MainForm.DPICFLWidthMultiplier != 1.0f && !myCFLButtonWidthChanged)
            {
                InnerCFLButton.Width = (int)(InnerCFLButton.Width * MainForm.DPICFLWidthMultiplier);
                myCFLButtonWidthChanged = true;
            }
            this.InnerCFLButton.Height = this.Height;
            this.InnerLabel.Width = this.Width * this.LabelWidthPercent / 100 - 1;
            this.InnerLabel.Height = this.Height - 2;
            this.InnerTextBox.Left = this.InnerLabel.Width + 1;
            this.InnerTextBox.Width = this.Width - this.InnerTextBox.Left - (this.CFLButtonEnabled ? this.InnerCFLButton.Width - 1 : 0);
            this.InnerExtraLabel.Left = this.InnerLabel.Width + 1;
            // Uses the text box Left, which equals this label's own Left, so the grey label always
            // matches the box exactly.
            this.InnerExtraLabel.Width = this.Width - this.InnerTextBox.Left - (this.CFLButtonEnabled ? this.InnerCFLButton.Width - 1 : 0);
            this.InnerCFLButton.Left = this.Width - this.InnerCFLButton.Width;
        }

        public new bool Focused
        {
            get
            {
                // True if the control itself, the list button or the inner text box has focus.
                return base.Focused || this.InnerCFLButton.Focused ? true : this.InnerTextBox.Focused;
            }
        }

        /// <summary>
        /// Writes through the Text setter, so both the box and the grey label are updated and
        /// TextBoxValueChanged fires.
        /// </summary>
        private void UpdateText()
        {
            this.Text = Utility.ToUIString(Value, ValueType, UoMAlignment, UoM);
        }

        protected TextBox GetInnerTextBox()
        {
            return InnerTextBox;
        }

        /// <summary>
        /// Stops InnerTextBox_Validated from running its handler again while a call to it is still
        /// in progress.
        /// </summary>
        private bool myIsAlreadyInnerTextboxValidated = false;
        /// <summary>
        /// Never changed in the code shown, so the F8 and F9 key mapping in KeyDown is always
        /// active.
        /// </summary>
        private bool ScanSpaceModeSupport = true;


        /// <summary>
        /// Makes SetDefaultValidValue ask for a default only once per instance.
        /// </summary>
        private bool firstIteration = true;
        private bool myCFLButtonWidthChanged = false;

        /// <summary>
        /// Restarts the select-all timer on every focus, so the whole text is selected once focus
        /// has settled.
        /// </summary>
        private void InnerTextBox_Enter(object sender, EventArgs e)
        {
            myTimer.Enabled = true;

        }
        /// <summary>
        /// The sound plays exactly once per call: before returning when the after-validate handler
        /// rejects, or at the end otherwise, including on a nested call and after a swallowed
        /// exception. The flag is reset in finally, so a failing handler does not block later
        /// calls.
        /// </summary>
        private void InnerTextBox_Validated(object sender, EventArgs e)
        {
            if (!myIsAlreadyInnerTextboxValidated)
            {
                myIsAlreadyInnerTextboxValidated = true;
                try
                {
                    using (new BenchmarkTimer(this, "Validate_after", this.Caption, this.Text))
                    {
                        if (this.CustomEventHandler != null &&
                            !this.CustomEventHandler(this, this.Name + EVENTSUFFIX_VALIDATEAFTER))
                        {
                            SoundSettings.PlaySound();
                            return;
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    myIsAlreadyInnerTextboxValidated = false;
                }
            }
            SoundSettings.PlaySound();
        }
        bool myIsAlreadyInnerTextboxValidating = false;

        /// <summary>
        /// Public so that the CustomValue setter can run it directly. It runs only while the
        /// control is visible or in valid-value mode. A parse failure sets Cancel, yet the custom
        /// validate handler is still called; a parse that gives null stores null, and every
        /// accepted value is formatted back into Text through the Value setter.
        /// </summary>
        public void InnerTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (!myIsAlreadyInnerTextboxValidating)
            {
                BXMobileClientFrameworkWM6.Utilities.SoundSettings.IsBarcodeScanning = false;
                try
                {
                    myIsAlreadyInnerTextboxValidating = true;
                    if (Visible || forValidValue)
                    {
                        TimeSpan? ts;
                        decimal? dec;
                        int? ie;
                        switch (this.ValueType)
                        {
                            case Types.String:
                            case Types.FileName:
                            case Types.Folder:
                                // In valid-value mode the raw box text is stored, so Value keeps
                                // the full "key * description" string while Text reads back only
                                // the key.
                                if (forValidValue)
                                {
                                    Value = InnerTextBox.Text;
                                }
                                else
                                {
                                    Value = this.Text;
                                }
                                break;

                            case Types.Time:
                                if (Utility.TimeParseable(this.Text, out ts))
                                {
                                    if (ts == null) Value = null;
                                    else Value = ts.Value;
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;

                            case Types.Value:
                            case Types.Measurement:
                            case Types.Quantity:
                            case Types.Percent:
                            case Types.Price:
                                if (Utility.DecimalParseable(this.Text, ValueType, UoM, UoMAlignment, out dec))
                                {
                                    if (dec == null) Value = null;
                                    else Value = dec.Value;
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;

                            case Types.Integer:
                                if (Utility.IntegerParseable(this.Text, UoM, UoMAlignment, out ie))
                                {
                                    if (ie == null) Value = null;
                                    else Value = ie.Value;
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;

                            default:
                                // Any type without a branch here throws instead of validating.
                                throw new Exception("Invalid value type: " + ValueType);
                        }
                        using (BXMobileClientFramework.Utilities.BenchmarkTimer bt =
                            new BXMobileClientFramework.Utilities.BenchmarkTimer(this, "Validate", this.Caption, this.Text))
                        {
                            // Runs even after a parse failure; TextBoxValidating listeners are
                            // reached only when nothing has set Cancel.
                            if (this.CustomEventHandler != null &&
                            !this.CustomEventHandler(this, this.Name + EVENTSUFFIX_VALIDATE))
                            {
                                e.Cancel = true;
                            }
                            if (TextBoxValidating != null && !e.Cancel) TextBoxValidating(sender, e);
                        }
                    }
                }
                finally
                {
                    myIsAlreadyInnerTextboxValidating = false;
                }
            }
        }
        private void InnerTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down move focus to the previous or next control by sending Shift+Tab or Tab.
            if (e.KeyCode == Keys.Up)
            {
                BXMobileClientFramework.UI.SendKeys.Send("+{TAB}");
            }
            if (e.KeyCode == Keys.Down)
            {
                BXMobileClientFramework.UI.SendKeys.Send("{TAB}");
            }
            if (this.ScanSpaceModeSupport)
            {
                // F9 becomes Enter and F8 becomes "."; both are marked handled so the original key
                // is not processed further.
                if (e.KeyCode == Keys.F9)
                {
                    BXMobileClientFramework.UI.SendKeys.Send("{ENTER}");
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.F8)
                {
                    BXMobileClientFramework.UI.SendKeys.Send(".");
                    e.Handled = true;
                }
            }
        }

        private void InnerTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (TextBoxKeyPressed != null)
                this.TextBoxKeyPressed(this, e);
        }

        private void InnerTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.TextBoxValueChanged != null)
                this.TextBoxValueChanged(this, e);
        }

        public void SetCaptionWithoutTranslate(string caption)
        {
            InnerLabel.Text = caption;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.RearrangeControls();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            this.RearrangeControls();
        }

        private void InnerCFLButton_Click(object sender, EventArgs e)
        {
            if (this.CFLClick != null)
                this.CFLClick(this, e);
        }

        public void PerformCFLClick()
        {
            this.InnerCFLButton_Click(this, new EventArgs());
        }

        private void InnerTextBox_EnabledChanged(object sender, EventArgs e)
        {
            // Uses this control's Enabled, which reports whether the inner box is visible, not the
            // inner box's own enabled state.
            this.InnerTextBox.BackColor = this.Enabled ? ControlDefaults.ControlBackground : ControlDefaults.ControlDisabledBackground;
            this.InnerCFLButton.BackColor = this.Enabled ? ControlDefaults.ControlCFLBackground : ControlDefaults.ControlDisabledBackground;
            this.InnerTextBox.ForeColor = ControlDefaults.ControlText;
        }
        #region BL_SCANNER_INTERACTIONS start OR ICustomControlEvent, ICustomControlField
        private CustomEventHandlerDelegate customeventhandler;
        public CustomEventHandlerDelegate CustomEventHandler
        {
            get { return this.customeventhandler; }
            set { this.customeventhandler = value; }
        }

        /// <summary>
        /// Lists the event names the handler may receive; the load events exist only in valid-value
        /// mode.
        /// </summary>
        public virtual List<string> ListCustomEvents()
        {
            List<string> result = new List<string>();
            result.Add(this.Name + EVENTSUFFIX_VALIDATE);
            result.Add(this.Name + EVENTSUFFIX_VALIDATEAFTER);
            if (forValidValue)
            {
                result.Add(this.Name + "_load_values");
                result.Add(this.Name + "_load_default_value");
            }
            return result;
        }

        public void CustomClick()
        {
            if (!this.InnerTextBox.Focused)
            {
                this.InnerTextBox.Focus();
            }
        }

        public string CustomFieldName
        {
            get { return this.Name; }
        }
        /// <summary>
        /// Example in valid-value mode: "A1 * Red" gives "A1" and "A1" is returned unchanged;
        /// outside that mode, and for null, the input is returned as is.
        /// </summary>
        public string GetText(string text)
        {
            if (ForValidValue)
            {
                if (text != null && text.Contains(ITEM_SEPARATOR))
                {
                    return text.Substring(0, text.IndexOf(ITEM_SEPARATOR));
                }
                else
                {
                    return text;
                }
            }
            else
                return text;
        }
        public object GetCustomValue()
        {
            return this.CustomValue;
        }
        public void SetCustomValue(object val)
        {
            this.CustomValue = val;
        }
        /// <summary>
        /// Passes null arguments, which the after-validate method never reads.
        /// </summary>
        public void ControlValidated()
        {
            this.InnerTextBox_Validated(null, null);
        }

        /// <summary>
        /// The setter writes the text and then runs validation with a fresh args object whose
        /// Cancel result is thrown away, so Value changes only if the text parses; the getter
        /// returns Text, which is the key part in valid-value mode.
        /// </summary>
        private object CustomValue
        {
            get
            {
                return this.Text == null ? null : this.Text;
            }
            set
            {
                this.Text = value == null ? null : value.ToString();
                this.InnerTextBox_Validating(this, new CancelEventArgs());
            }
        }

        #endregion
        #region ICustomLayoutControl Members

        public bool? CustomReadonly
        {
            set
            {
                // A null value means not read-only.
                this.ReadOnly = value.GetValueOrDefault();
            }
        }

        private bool? customvisible;
        /// <summary>
        /// Only stored here; SetCustomVisibility applies it, and only false hides the control,
        /// while null or true leave visibility as it is.
        /// </summary>
        public bool? CustomVisible
        {
            private get
            {
                return this.customvisible;
            }
            set
            {
                customvisible = value;
            }
        }

        public string CustomLabel
        {
            set
            {
                // Turns translation off before assigning, so the label shows exactly the text
                // given, and later Caption assignments are not translated either.
                myTranslateCaption = false;
                Caption = value;
            }
        }

        /// <summary>
        /// Beallitjuk a visiblitast, ha kell.
        /// </summary>
        public void SetCustomVisibility()
        {
            if (CustomVisible != null && (bool)CustomVisible == false)
                base.Visible = false;
        }
        private CustomLayoutData layout;

        /// <summary>
        /// Each percentage set is taken from the Parent's size, so Parent must be set before
        /// assignment; e.g. a parent width of 240 with LeftPercent 25 gives Left 60. Percentages
        /// left null keep the current bounds.
        /// </summary>
        public CustomLayoutData LayoutData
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
                    if (layout.LeftPercent != null) base.Left = (base.Parent.Width * (int)layout.LeftPercent) / 100;
                    if (layout.TopPercent != null) base.Top = (base.Parent.Height * (int)layout.TopPercent) / 100;
                    if (layout.HeightPercent != null) base.Height = (base.Parent.Height * (int)layout.HeightPercent) / 100;
                    if (layout.WidthPercent != null) base.Width = (base.Parent.Width * (int)layout.WidthPercent) / 100;
                }
            }
        }

        #endregion

        private void BXLabelledTextBox_Resize(object sender, EventArgs e)
        {
            // Raised from base.OnResize, so it runs before OnResize lays the controls out again.
            InnerTextBox.Height = Height;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Draws a dark grey one-pixel border around the grey label whenever the text box is
            // hidden.
            if (!this.Enabled)
            {
                using (Pen p = new Pen(Color.FromArgb(100, 100, 100)))
                {
                    e.Graphics.DrawRectangle(p, InnerExtraLabel.Left - 1, InnerExtraLabel.Top - 1, InnerExtraLabel.Width + 1, InnerExtraLabel.Height + 1);
                }
            }
        }
        #region CFL funkciok

        /// <summary>
        /// The setter keeps the list button in step with ForValidValue and, in that mode, hides the
        /// editable box; the list itself is only stored here.
        /// </summary>
        private List<KeyValuePair<string, string>> selectableValues;
        public List<KeyValuePair<string, string>> SelectableValues
        {
            get
            {
                return selectableValues;
            }
            set
            {
                selectableValues = value;
                this.CFLButtonEnabled = this.ForValidValue;
                if (this.ForValidValue)
                {
                    this.Enabled = false;
                }
            }
        }

        public string NameOfControl
        {
            get { return this.Name; }
        }
        private bool forValidValue;

        public bool ForValidValue
        {
            get { return forValidValue; }
            // The flag is set first so that the Enabled setter sees it and forces false; the
            // button is then shown or hidden to match the mode.
            set { forValidValue = value; Enabled = !forValidValue; this.CFLButtonEnabled = forValidValue; }
        }

        /// <summary>
        /// A null pair is ignored; otherwise ("A1", "Red") becomes "A1 * Red" and is assigned
        /// through CustomValue, which also runs validation.
        /// </summary>
        public void SetValueWithKey(KeyValuePair<string, string>? defaultValuePair)
        {
            if (defaultValuePair != null)
            {
                this.CustomValue = defaultValuePair.Value.Key + ITEM_SEPARATOR + defaultValuePair.Value.Value;
            }

        }

        public void SetSelectableValues(System.Collections.Generic.List<KeyValuePair<string, string>> values)
        {
            this.SelectableValues = values;
        }

        /// <summary>
        /// Asks the handler to load the values; its return value is ignored.
        /// </summary>
        public void GetValidValues()
        {
            if (this.CustomEventHandler != null)
            {
                this.CustomEventHandler(this, this.Name + "_load_values");
            }
        }

        public void SetCustomValidValue(System.Collections.Generic.KeyValuePair<string, string> validValue)
        {
            this.SetValueWithKey(validValue);
        }

        /// <summary>
        /// If no handler is set, firstIteration stays true, so a later call made after a handler is
        /// attached can still request the default.
        /// </summary>
        public void SetDefaultValidValue()
        {
            if (this.firstIteration && this.CustomEventHandler != null)
            {
                this.firstIteration = false;
                this.CustomEventHandler(this, this.Name + "_load_default_value");
            }

        }
        #endregion CFL END

        public void ResetCFLEvents()
        {
            // Drops every subscriber at once, so the button click afterwards raises nothing until
            // a new handler is added.
            this.CFLClick = null;
        }
    }
}
