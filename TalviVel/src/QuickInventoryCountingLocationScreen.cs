/*
 * Runs the quick inventory counting screen, where the user enters or picks a warehouse or bin
 * location and sees a list of bin codes with a check mark on started ones. Control and text events
 * go out through ScreenEvents, which casts the base app-logic event handler. The app logic calls
 * back in through the interface methods to set the document number, remarks and location, and to
 * fill the list with FillCountedStocks. The constructor must call InitializeComponent before it
 * sets up the check-mark element and the repeater's row layout. The caption depends on the
 * GuidedQuickCounting setting.
 */
using System;
using System.Collections.Generic;

namespace TalviVel.Screens
{
    public class QuickInventoryCountingLocationScreen : TalviVel.Screens.LMSScreenBase, MelneTor.Screens.IQuickInventoryCountingLocationScreen, MelneTor.Screens.ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        #region Constants

        /// <summary>
        /// Option '<see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.OnOptionClicked"/>' ID
        /// </summary>
        private const int OPTION_BACK = 1;

        #endregion

        #region Backingfields

        /// <summary>
        /// Designer container; Dispose releases it only when disposing and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run without error when no container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize

        /// <summary>
        /// Creates and lays out all controls. PanelDataRepeater is hidden because it serves as the
        /// repeater's row layout, not as a visible control. SetChildIndex moves each control to
        /// index 0 in turn, so the last one moved, TextRemarks, ends up at the front.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextWHBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextDocumentNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.ButtonDummy = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementIsStarted = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBinCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextRemarks = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextWHBinLocation
            // 
            this.TextWHBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextWHBinLocation.Caption = "WarehouseOrBinLocationShort";
            this.TextWHBinLocation.CFLButtonEnabled = true;
            this.TextWHBinLocation.ForeColor = System.Drawing.Color.Black;
            this.TextWHBinLocation.IsRemoveSeparator = true;
            this.TextWHBinLocation.LabelWidthPercent = 30;
            this.TextWHBinLocation.Location = new System.Drawing.Point(3, 83);
            this.TextWHBinLocation.MaxLength = 32767;
            this.TextWHBinLocation.MultiLine = false;
            this.TextWHBinLocation.Name = "TextWHBinLocation";
            this.TextWHBinLocation.PasswordChar = '\0';
            this.TextWHBinLocation.ReadOnly = false;
            this.TextWHBinLocation.Separator = " * ";
            this.TextWHBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextWHBinLocation.TabIndex = 2;
            this.TextWHBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextWHBinLocation.TranslateCaption = true;
            this.TextWHBinLocation.CFLClick += new System.EventHandler(this.TextWHBinLocation_CFLClick);
            this.TextWHBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWHBinLocation_TextBoxValidating);
            // 
            // TextDocumentNumber
            // 
            this.TextDocumentNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDocumentNumber.Caption = "DocumentNumberShort";
            this.TextDocumentNumber.CFLButtonEnabled = false;
            this.TextDocumentNumber.ForeColor = System.Drawing.Color.Black;
            this.TextDocumentNumber.LabelWidthPercent = 30;
            this.TextDocumentNumber.Location = new System.Drawing.Point(3, 3);
            this.TextDocumentNumber.Name = "TextDocumentNumber";
            this.TextDocumentNumber.Size = new System.Drawing.Size(234, 21);
            this.TextDocumentNumber.TabIndex = 0;
            this.TextDocumentNumber.TabStop = false;
            this.TextDocumentNumber.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextDocumentNumber.TranslateCaption = true;
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDummy.IsAccessible = false;
            this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
            this.ButtonDummy.Name = "ButtonDummy";
            this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
            this.ButtonDummy.TabIndex = 3;
            this.ButtonDummy.TranslateText = true;
            this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementIsStarted);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinCode);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 110);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 28);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementIsStarted
            // 
            this.ValueElementIsStarted.DataField = "UIIsStarted";
            this.ValueElementIsStarted.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementIsStarted.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.ValueElementIsStarted.Location = new System.Drawing.Point(201, 9);
            this.ValueElementIsStarted.Name = "ValueElementIsStarted";
            this.ValueElementIsStarted.Size = new System.Drawing.Size(11, 11);
            this.ValueElementIsStarted.TabIndex = 14;
            this.ValueElementIsStarted.TabStop = false;
            this.ValueElementIsStarted.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementIsStarted.UoM = "";
            // 
            // ValueElementBinCode
            // 
            this.ValueElementBinCode.DataField = "BinLocationCode";
            this.ValueElementBinCode.Location = new System.Drawing.Point(3, 7);
            this.ValueElementBinCode.Name = "ValueElementBinCode";
            this.ValueElementBinCode.Size = new System.Drawing.Size(192, 15);
            this.ValueElementBinCode.TabIndex = 12;
            this.ValueElementBinCode.TabStop = false;
            this.ValueElementBinCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBinCode.UoM = "a";
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 109);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 156);
            this.ScrollBarDataRepeater.TabIndex = 14;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 109);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 156);
            this.DataRepeater.TabIndex = 13;
            this.DataRepeater.TabStop = false;
            // 
            // TextRemarks
            // 
            this.TextRemarks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextRemarks.Caption = "Remarks";
            this.TextRemarks.CFLButtonEnabled = false;
            this.TextRemarks.ForeColor = System.Drawing.Color.Black;
            this.TextRemarks.LabelWidthPercent = 30;
            this.TextRemarks.Location = new System.Drawing.Point(3, 28);
            this.TextRemarks.Name = "TextRemarks";
            this.TextRemarks.Size = new System.Drawing.Size(234, 51);
            this.TextRemarks.TabIndex = 15;
            this.TextRemarks.TabStop = false;
            this.TextRemarks.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextRemarks.TranslateCaption = true;
            // 
            // QuickInventoryCountingLocationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "QuickCounting";
            this.Controls.Add(this.TextRemarks);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.ButtonDummy);
            this.Controls.Add(this.TextWHBinLocation);
            this.Controls.Add(this.TextDocumentNumber);
            this.Name = "QuickInventoryCountingLocationScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.QuickInventoryCountingLocationScreen_Paint);
            this.Controls.SetChildIndex(this.TextDocumentNumber, 0);
            this.Controls.SetChildIndex(this.TextWHBinLocation, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextRemarks, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region LMSScreenBase overrides

        /// <summary>
        /// <see cref="MelneTor.Screens.IQuickInventoryCountingLocationScreen"/> events
        /// </summary>
        public new MelneTor.Events.QuickInventoryCountingLocationEvents ScreenEvents
        {
            get 
            {
                // An explicit reference cast, so it throws InvalidCastException if the base
                // handler is of another events type.
                return (MelneTor.Events.QuickInventoryCountingLocationEvents)base.AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                // The OK key shows the localized Count label and leads to OnOKClicked, which
                // raises OnCount_Pressed.
                return VelmeDor.L.Count;
            }
        }

        public override IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
        {
            get
            {
                // Builds a new one-item array on each get. Its ID must match the OPTION_BACK case
                // in OnOptionClicked.
                return new BXMobileClientFrameworkWM6.UI.OptionItem[]
                {
                    new BXMobileClientFrameworkWM6.UI.OptionItem()
                    {
                        Caption = VelmeDor.L.Back,
                        ID = OPTION_BACK
                    },
                };
            }
        }

        #endregion

        #region Constructor

        public QuickInventoryCountingLocationScreen()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Shows the started flag as a check mark instead of text, so the bound
            // bool becomes the mark on started locations.
            this.ValueElementIsStarted.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Image;
            // With Image type set, a true UIIsStarted value shows as a check mark rather than as
            // text.
            this.ValueElementIsStarted.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;
            // Replaces the "QuickCounting" caption set in InitializeComponent, so the setting
            // decides the final title.
            base.Caption = MelneTor.AppLogic.Configuration.GuidedQuickCounting ? "GuidedQuickCounting" : "QuickCountingShort";

            // Each row is drawn from the hidden panel. Its elements bind by DataField to
            // BinLocationCode and UIIsStarted, the properties that FillCountedStocks fills.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }

        #endregion

        public override void OnOptionClicked(int id)
        {
            // The base handler runs first. Any id other than OPTION_BACK is ignored here.
            base.OnOptionClicked(id);

            switch (id) 
            {
                // Back
                case OPTION_BACK:
                    this.ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            // The base handler runs before the count request goes to the app logic.
            base.OnOKClicked();

            this.ScreenEvents.OnCount_Pressed();
        }

        private void TextWHBinLocation_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnWHBinLocation_CFL_Click();
        }

        private void TextWHBinLocation_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Passes the current text with a false flag. e.Cancel is never set, so this handler
            // never keeps focus in the field.
            this.ScreenEvents.OnTextWHBinLocation_Validating(this.TextWHBinLocation.Text, false);
        }

        #region IQuickInventoryCountingLocationScreen members

        /// <summary>
        /// Clears <see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.TextWHBinLocation"/>
        /// </summary>
        public void ClearWHBinLocation()
        {
            // Empties only the location text box. The counted-stock list keeps whatever
            // FillCountedStocks last bound.
            this.TextWHBinLocation.Text = string.Empty;
        }

        /// <summary>
        /// Gives the focus to <see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.TextWHBinLocation"/>
        /// </summary>
        public void FocusOnWHBinLocation()
        {
            this.TextWHBinLocation.Focus();
        }

        /// <summary>
        /// Gets text in <see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.TextWHBinLocation"/>
        /// </summary>
        /// <returns></returns>
        public string GetWHBinLocationText()
        {
            return this.TextWHBinLocation.Text;
        }

        /// <summary>
        /// Sets value to <see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.TextDocumentNumber"/>
        /// </summary>
        /// <param name="docNum"></param>
        public void SetDocumentNumber(string docNum)
        {
            this.TextDocumentNumber.Text = docNum;
        }

        /// <summary>
        /// Sets value to <see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.TextRemarks"/>
        /// </summary>
        /// <param name="remarks"></param>
        public void SetRemarks(string remarks)
        {
            this.TextRemarks.Text = remarks;
        }

        /// <summary>
        /// Sets value to <see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.TextWHBinLocation"/>
        /// </summary>
        /// <param name="location"></param>
        public void SetWHBinLocation(string location)
        {
            this.TextWHBinLocation.Text = location;
        }

        #endregion

        /// <summary>
        /// Passes the focus received by the hidden dummy button on to the warehouse or bin location field
        /// </summary>
        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            // ButtonDummy has zero size but is still a tab stop (TabIndex 3). When tabbing lands
            // on it, focus moves back to the location field, so the user stays on that input.
            this.FocusOnWHBinLocation();
        }

        #region Выводим на экран информацию о пересчитанных строках

        /// <summary>
        /// Fills <see cref="TalviVel.Screens.QuickInventoryCountingLocationScreen.DataRepeater"/> WITH COUNTED strings from <paramref name="binCodes"/>
        /// </summary>
        /// <param name="binCodes"></param>
        public void FillCountedStocks(Dictionary<string, bool> binCodes)
        {
            // A null dictionary unbinds the repeater, leaving an empty list.
            if (binCodes == null)
            {
                this.DataRepeater.DataSource = null;
                return;
            }

            List<BXMobileLMSData.BinLocation> locations = new List<BXMobileLMSData.BinLocation>();
            // Adds one row per entry, in the dictionary's enumeration order. For example, {"A-01":
            // true, "A-02": false} gives two rows, with the check mark only on A-01.
            foreach (var binCodeEntry in binCodes)
            {
                locations.Add(new BXMobileLMSData.BinLocation()
                              {
                                  BinLocationCode = binCodeEntry.Key,
                                  UIIsStarted = binCodeEntry.Value
                              });
            }

            this.DataRepeater.DataSource = locations;
        }

        #endregion

        private void QuickInventoryCountingLocationScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Forwards the form's Paint event to the OnPaint(sender, e) overload.
            OnPaint(sender, e);
        }

        /// <summary>
        /// The new modifier hides the inherited members of the same name, so this class uses its
        /// own designer controls.
        /// </summary>
        new private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextDocumentNumber;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDummy;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBinCode;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        new private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        new private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextRemarks;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementIsStarted;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextWHBinLocation;
    }
}
