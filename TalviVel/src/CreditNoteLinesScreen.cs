/*
 * Shows the lines of an AR invoice in a data repeater so the user can pick a line, set a unit of
 * measure and quantity, and add or update it for a credit note. Every click, validation, key press
 * and focus change is passed to ScreenEvents, and that event object calls back through the
 * ICreditNoteLinesScreen methods to refill the list, set field texts and move focus. The
 * repeater's DataSource is the list the focus helpers index into. The item filter, the first-load
 * flag and the print-enabled flag keep state across those calls. FillInvoiceLines,
 * SelectOrFilterByItemCode and ClearFilter all change what the repeater holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using System.Linq;
using BXMobileLMSData.Enums;

namespace TalviVel.Screens
{
    /// <summary>
    /// The screen side of a screen and event pair: it only renders values and forwards input, and
    /// every decision is delegated to ScreenEvents.
    /// </summary>
    public class CreditNoteLinesScreen : LMSScreenBase, ICreditNoteLinesScreen
    {
        #region Constants

        /// <summary>
        /// ID given to the single options entry and the only ID that OnOptionClicked acts on.
        /// </summary>
        protected const int OPTION_PRINT = 3;

        #endregion

        #region UI Controls

        private System.ComponentModel.IContainer components;
        private VScrollBar ScrollBarDataRepeater;
        private Panel PanelDataRepeater;
        private BXDataRepeaterValueElement ValueElementLineStatus;
        private BXDataRepeaterValueElement ValueElementWarehouse;
        private BXDataRepeaterValueElement ValueElementItem;
        private BXDataRepeaterValueElement ValueElementLineNum;
        private BXDataRepeaterValueElement ValueElementQuantityDetails;
        private BXDataRepeaterValueElement ValueElementIsPrepared;
        /// <summary>
        /// Item code the list is narrowed to. It is set only when a scanned item matches more than
        /// one line and reset by ClearFilter; null or empty means unfiltered.
        /// </summary>
        private string myItemCodeFilter;

        private BXButton ButtonUpdate;
        private BXButton ButtonAdd;
        private BXLabelledTextBox TextQuantity;
        private BXLabelledStaticTextBox TextUoM;
        private BXLabelledStaticTextBox TextInvoiceDocNum;
        private BXDataRepeater DataRepeater;
        private BXLabelledSeparatorTextBox TextItem;
        /// <summary>
        /// Releases the designer container only on explicit disposal, then always lets the base
        /// screen dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events to the handlers below. The value elements on
        /// the hidden panel bind by DataField to the UI* properties that FillDataRepeater writes on
        /// each line.
        /// </summary>
        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLineStatus = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementLineNum = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextInvoiceDocNum = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 169);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineStatus);
            this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineNum);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementLineStatus
            // 
            this.ValueElementLineStatus.DataField = "UILineStatus";
            this.ValueElementLineStatus.Location = new System.Drawing.Point(3, 20);
            this.ValueElementLineStatus.Name = "ValueElementLineStatus";
            this.ValueElementLineStatus.Size = new System.Drawing.Size(43, 15);
            this.ValueElementLineStatus.TabIndex = 14;
            this.ValueElementLineStatus.TabStop = false;
            this.ValueElementLineStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementLineStatus.UoM = "a";
            // 
            // ValueElementWarehouse
            // 
            this.ValueElementWarehouse.DataField = "UIWarehouse";
            this.ValueElementWarehouse.Location = new System.Drawing.Point(47, 20);
            this.ValueElementWarehouse.Name = "ValueElementWarehouse";
            this.ValueElementWarehouse.Size = new System.Drawing.Size(169, 15);
            this.ValueElementWarehouse.TabIndex = 16;
            this.ValueElementWarehouse.TabStop = false;
            this.ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementWarehouse.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItem";
            this.ValueElementItem.Location = new System.Drawing.Point(47, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(169, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementLineNum
            // 
            this.ValueElementLineNum.DataField = "UILine";
            this.ValueElementLineNum.Location = new System.Drawing.Point(3, 3);
            this.ValueElementLineNum.Name = "ValueElementLineNum";
            this.ValueElementLineNum.Size = new System.Drawing.Size(43, 15);
            this.ValueElementLineNum.TabIndex = 12;
            this.ValueElementLineNum.TabStop = false;
            this.ValueElementLineNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementLineNum.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            this.ValueElementQuantityDetails.DataField = "UIQuantity";
            this.ValueElementQuantityDetails.Location = new System.Drawing.Point(19, 37);
            this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            this.ValueElementQuantityDetails.Size = new System.Drawing.Size(199, 15);
            this.ValueElementQuantityDetails.TabIndex = 15;
            this.ValueElementQuantityDetails.TabStop = false;
            this.ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementQuantityDetails.UoM = "a";
            // 
            // ValueElementIsPrepared
            // 
            this.ValueElementIsPrepared.DataField = "UIIsPrepared";
            this.ValueElementIsPrepared.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementIsPrepared.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.ValueElementIsPrepared.Location = new System.Drawing.Point(5, 39);
            this.ValueElementIsPrepared.Name = "ValueElementIsPrepared";
            this.ValueElementIsPrepared.Size = new System.Drawing.Size(11, 11);
            this.ValueElementIsPrepared.TabIndex = 18;
            this.ValueElementIsPrepared.TabStop = false;
            this.ValueElementIsPrepared.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementIsPrepared.UoM = "";
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdate.IsAccessible = false;
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 72);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
            this.ButtonUpdate.TabIndex = 5;
            this.ButtonUpdate.TabStop = false;
            this.ButtonUpdate.Text = "UpdateShort";
            this.ButtonUpdate.TranslateText = true;
            this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(157, 72);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
            this.ButtonAdd.TabIndex = 4;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 46;
            this.TextQuantity.Location = new System.Drawing.Point(3, 72);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(154, 21);
            this.TextQuantity.TabIndex = 3;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
            this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // TextUoM
            // 
            this.TextUoM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUoM.Caption = "UoM";
            this.TextUoM.CFLButtonEnabled = true;
            this.TextUoM.ForeColor = System.Drawing.Color.Black;
            this.TextUoM.LabelWidthPercent = 30;
            this.TextUoM.Location = new System.Drawing.Point(3, 49);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new System.Drawing.Size(234, 21);
            this.TextUoM.TabIndex = 2;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
            // 
            // TextInvoiceDocNum
            // 
            this.TextInvoiceDocNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextInvoiceDocNum.Caption = "ARInvoice";
            this.TextInvoiceDocNum.CFLButtonEnabled = false;
            this.TextInvoiceDocNum.ForeColor = System.Drawing.Color.Black;
            this.TextInvoiceDocNum.LabelWidthPercent = 30;
            this.TextInvoiceDocNum.Location = new System.Drawing.Point(3, 3);
            this.TextInvoiceDocNum.Name = "TextInvoiceDocNum";
            this.TextInvoiceDocNum.Size = new System.Drawing.Size(234, 21);
            this.TextInvoiceDocNum.TabIndex = 0;
            this.TextInvoiceDocNum.TabStop = false;
            this.TextInvoiceDocNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextInvoiceDocNum.TranslateCaption = true;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 96);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 169);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "ItemFilter";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 26);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 1;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // CreditNoteLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreditNote";
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextInvoiceDocNum);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextItem);
            this.Name = "CreditNoteLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreditNoteLinesScreen_Paint);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextInvoiceDocNum, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors

        public CreditNoteLinesScreen()
        {
            InitializeComponent();

            // Makes the prepared flag render as a check mark instead of text, so it must run after
            // InitializeComponent has created the element.
            ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Boolean;
            ValueElementIsPrepared.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;

            // The hidden panel is the row template the repeater draws each line from.
            DataRepeater.Visualizer = PanelDataRepeater;

            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts the base handler on every access, so an attached handler of another type throws
        /// InvalidCastException here.
        /// </summary>
        public MelneTor.Events.CreditNoteLinesEvents ScreenEvents { get { return (MelneTor.Events.CreditNoteLinesEvents)AppLogicEventHandler; } }

        public override string OKCaption
        {
            // Always shows the localized Done caption; a value set is passed to the base but not
            // read back here.
            get
            {
                return VelmeDor.L.Done;
            }
            set
            {
                base.OKCaption = value;
            }
        }

        public bool PreventFocusChange
        {
            get;
            set;
        }

        /// <summary>
        /// Mirrors the flag toggled by EnablePrintButton and DisablePrintButton.
        /// </summary>
        public override bool OptionsEnabled
        {
            get { return myIsOptionsEnabled; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // The print option is always listed; when disabled only its caption is emptied.
                string name = myIsOptionsEnabled ? VelmeDor.L.Print : string.Empty;
                return new List<OptionItem>() 
                {
                    new OptionItem() {Caption = name, ID = OPTION_PRINT}
                };
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Writes the display properties directly onto the passed ARInvoiceLine objects before
        /// binding them, so the caller's list is changed too.
        /// </summary>
        private void FillDataRepeater(List<ARInvoiceLine> listForDataSource)
        {
            if (listForDataSource != null)
            {
                foreach (ARInvoiceLine line in listForDataSource)
                {
                    // Uses the same " * " separator that the item text box is configured with.
                    line.UIItem = line.ItemCode + " * " + line.ItemName;
                    // Line label is the short line prefix followed by VisualOrder, not LineNumber.
                    line.UILine = VelmeDor.L.LineNumShort + line.VisualOrder;
                    decimal prepared, open;
                    // Only the selected line is converted to the chosen UoM; every other line
                    // keeps its stored quantities and unit.
                    if (ScreenEvents.SelectedInvoiceLine != null && line.LineNumber == ScreenEvents.SelectedInvoiceLine.LineNumber)
                    {
                        // Items with a UoM group (UoMGroup >= 0) use the UoM chosen on the screen;
                        // otherwise the line's own unit, falling back to the item's inventory UoM
                        // when the unit is empty.
                        string salesuom = line.Item.UoMGroup >= 0 ? ScreenEvents.UoM : string.IsNullOrEmpty(line.Unit) ? line.Item.InventoryUoMName : line.Unit;
                        // Conversion factor from the inventory unit to the chosen unit, as
                        // computed by the events object.
                        decimal itemsPerUnit = ScreenEvents.GetFromInventoryQtyMultiplier(line.Item, salesuom);
                        line.UIUoM = salesuom;
                        // With a UoM group the factor is ItemsPerUnit times the multiplier, e.g. 2
                        // prepared, ItemsPerUnit 12, multiplier 0.5 gives 2 * 6 = 12; without a
                        // group the factor is 1.
                        prepared = line.PreparedForReturnQuantity * (line.Item.UoMGroup >= 0 ? line.ItemsPerUnit * itemsPerUnit : 1);
                        open = (line.RemainingOpenQuantity) * (line.Item.UoMGroup >= 0 ? line.ItemsPerUnit * itemsPerUnit : 1);
                    }
                    else
                    {
                        prepared = line.PreparedForReturnQuantity;
                        open = line.RemainingOpenQuantity;
                        line.UIUoM = line.Unit;
                    }
                    // Quantity text is the prepared/open pair formatted by GetQtyDetails followed
                    // by a space and the unit shown.
                    line.UIQuantity = GetQtyDetails(prepared, open) + " " + line.UIUoM;
                    // Any status other than Open is shown as Closed.
                    line.UILineStatus = line.LineStatus == VVLineStatus.VVLineStatusEnum.Open ? VelmeDor.L.Open : VelmeDor.L.Closed;
                    line.UIWarehouse = VelmeDor.L.WarehouseShort + ": " + line.WarehouseCode;
                    line.UIIsPrepared = GetPrepared(prepared, open);
                }
            }
            // Assigned even when the list is null, which empties the repeater.
            DataRepeater.DataSource = listForDataSource;
        }

        #endregion

        #region Public overrides

        /// <summary>
        /// Base handling runs first, then the Done action of the events object.
        /// </summary>
        public override void OnOKClicked()
        {
            base.OnOKClicked();

            ScreenEvents.OnButtonDone_Click();
        }

        /// <summary>
        /// IDs other than OPTION_PRINT reach only the base handler.
        /// </summary>
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_PRINT:
                    ScreenEvents.OnPrint_Click();
                    break;
            }
        }

        #endregion

        #region ICreditNoteLinesScreen Members

        /// <summary>
        /// True until the first FillInvoiceLines call, which then fills the repeater
        /// unconditionally.
        /// </summary>
        private bool myFirstReload = true;

        /// <summary>
        /// Read by Options and OptionsEnabled; changed only by the two print button methods.
        /// </summary>
        protected bool myIsOptionsEnabled = true;
        /// <summary>
        /// Called by the logic with the current lines. uomChanged forces a refill, and decoded
        /// tells whether the refill came from a scanned value.
        /// </summary>
        public void FillInvoiceLines(List<ARInvoiceLine> lines, bool uomChanged, bool decoded)
        {
            // The item filter is applied before comparing, so a filtered screen is compared
            // against the filtered list; a null list stays null.
            List<ARInvoiceLine> listForDataSource = !string.IsNullOrEmpty(myItemCodeFilter) ? lines?.Where(line => line.ItemCode == myItemCodeFilter).ToList() : lines;

            // The first load always fills the repeater; afterwards it is refilled only when the
            // UoM changed, the lines differ or in demo mode, so focus and typed input otherwise
            // stay.
            if (myFirstReload)
            {
                FillDataRepeater(listForDataSource);
                myFirstReload = false;
            }
            else
            {
                // The list currently bound, compared with the new one so an unchanged list does
                // not reset the screen.
                List<ARInvoiceLine> validList = DataRepeater.DataSource as List<ARInvoiceLine>;

                if (uomChanged || !ARInvoiceLine.AreTheSame(listForDataSource, validList) || AppLogic.DemoMode)
                {
                    FillDataRepeater(listForDataSource);
                    // After a scanned (decoded) value the item and quantity fields are kept;
                    // otherwise they are cleared with the refill.
                    if (!decoded)
                    {
                        ClearItem();
                        SetQuantity(0);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the raw text; the CancelEventArgs is never cancelled here, so focus may always
        /// leave the box.
        /// </summary>
        private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        /// <summary>
        /// Passes the item text, which may be a code and name joined by the separator, to the logic
        /// unchanged.
        /// </summary>
        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void SetItemText(string itemText)
        {
            TextItem.Text = itemText;
        }

        public void SetInvoiceText(string invoice)
        {
            TextInvoiceDocNum.Text = invoice;
        }
        /// <summary>
        /// Non-zero values are formatted with the logic's QuantityFormat.
        /// </summary>
        public void SetQuantity(decimal quantity)
        { 
            // Zero shows as an empty field rather than a formatted 0.
            if (quantity==0.0m)
            {
                TextQuantity.Text = string.Empty;
            }
            else
            {
                TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
            }
        }

        public void SetUoMText(string uomName)
        {
            TextUoM.Text = uomName;
        }

        /// <summary>
        /// The item text is cleared whether or not a reload happened.
        /// </summary>
        public void ClearFilter()
        {
            // Reload only when a filter was active; the filter is cleared first so the list it
            // reloads is no longer filtered.
            bool reload = !string.IsNullOrEmpty(myItemCodeFilter);
            myItemCodeFilter = string.Empty;
            if (reload)
            {
                ScreenEvents.OnReload(true);
            }
            ClearItem();
        }

        /// <summary>
        /// Sets the flag before RefreshScreen so the redrawn menu reads the disabled state; the
        /// menu text is emptied to match the blank option caption.
        /// </summary>
        public void DisablePrintButton()
        {
            myIsOptionsEnabled = false;
            MainForm.SetMenuOptionsEnabled(false);
            MainForm.SetMenuOptionsText(string.Empty);
            MainForm.RefreshScreen(this);
        }

        /// <summary>
        /// Mirror of DisablePrintButton: the flag, the menu state and the Print caption are
        /// restored before the refresh.
        /// </summary>
        public void EnablePrintButton()
        {
            myIsOptionsEnabled = true;
            MainForm.SetMenuOptionsEnabled(true);
            MainForm.SetMenuOptionsText(VelmeDor.L.Print);
            MainForm.RefreshScreen(this);
        }

        #endregion

        #region UI Handlers

        /// <summary>
        /// Both buttons only notify the logic; the logic reads the item and quantity through its
        /// own validation callbacks.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        #endregion

        /// <summary>
        /// Always refills from the given list first, so a null list empties the repeater before the
        /// early return.
        /// </summary>
        public void SelectOrFilterByItemCode(string itemCodeFilter, List<ARInvoiceLine> invoiceLines)
        {
            FillDataRepeater(invoiceLines);

            if (invoiceLines == null)
                return;

            // For example, an item on rows 1 and 4 focuses row 1; at row 4 the filter is set and a
            // reload is requested.
            bool moveFocusEnabled = true;
            // The first line with the item just gets focus; a second match means the item is on
            // several lines, so the list is filtered to that item and reloaded.
            for (int i = 0; i < invoiceLines.Count; i++)
            {
                if (invoiceLines[i].ItemCode == itemCodeFilter)
                {
                    if (moveFocusEnabled)
                    {
                        DataRepeater.FocusedIndex = i;
                        moveFocusEnabled = false;
                    }
                    else
                    {
                        myItemCodeFilter = itemCodeFilter;

                        // OnReload(false) is expected to come back through FillInvoiceLines, where
                        // the new filter narrows the list.
                        ScreenEvents.OnReload(false);

                        // Runs on whatever list the repeater holds after the reload, so the found
                        // index refers to the filtered rows.
                        if(!string.IsNullOrEmpty(myItemCodeFilter) && DataRepeater.DataSource!=null)
                        {
                            List<ARInvoiceLine> validList = DataRepeater.DataSource as List<ARInvoiceLine>;
                            int index = validList.FindIndex(l =>
                            {
                                if (l.ItemCode == myItemCodeFilter)
                                {
                                    // Picks the first filtered line not yet fully prepared;
                                    // comparing formatted strings treats quantities that round to
                                    // the same text as equal.
                                    return l.RemainingOpenQuantity.ToString(ScreenEvents.QuantityFormat) != l.PreparedForReturnQuantity.ToString(ScreenEvents.QuantityFormat);
                                }
                                else
                                {
                                    return false;
                                }

                            });

                            // Falls back to the first row when every matching line is fully
                            // prepared.
                            DataRepeater.FocusedIndex = index >= 0 ? index : 0;
                        }
                    }
                }
            }
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnUoM_CFL_Click();
        }

        #region Checking For Focused Line Number

        /// <summary>
        /// With rows of line numbers 10, 20 and 30 and row 1 focused, this returns 20.
        /// </summary>
        public int TryGetDataRepeaterFocusedLineNumber()
        {
            if (DataRepeater.DataSource != null && ((List<ARInvoiceLine>)DataRepeater.DataSource).Count > 0 && DataRepeater.FocusedIndex >= 0)
            {
                return ((List<ARInvoiceLine>)DataRepeater.DataSource)[DataRepeater.FocusedIndex].LineNumber;
            }
            // int.MinValue means no line is focused or the list is empty; it is never a real line
            // number.
            return int.MinValue;
        }

        public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
        {
            // Negative values, including the int.MinValue returned above, leave focus unchanged.
            if (lineNumber < 0)
                return;

            if (DataRepeater.DataSource != null && ((List<ARInvoiceLine>)DataRepeater.DataSource).Count > 0)
            {
                List<ARInvoiceLine> invoiceLines = DataRepeater.DataSource as List<ARInvoiceLine>;
                // May be -1 when the line is not in the list; the focus handler then moves focus
                // to the first row.
                var index = invoiceLines.FindIndex(line => line.LineNumber == lineNumber);
                // Assigned only when it differs, so an already focused line is not set again.
                if (DataRepeater.FocusedIndex != index)
                {
                    DataRepeater.FocusedIndex = index;
                }
            }
        }

        #endregion

        /// <summary>
        /// The logic is notified first, with the focused item as the repeater reports it, before
        /// any fallback to row 0.
        /// </summary>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnFocused_Changed((ARInvoiceLine)DataRepeater.FocusedItem);
            // Keeps a row focused whenever the list has lines, so the repeater never stays on
            // index -1.
            if (DataRepeater.DataSource != null && ((List<ARInvoiceLine>)DataRepeater.DataSource).Count > 0 && DataRepeater.FocusedIndex == -1)
            {
                DataRepeater.FocusedIndex = 0;
            }
        }

        /// <summary>
        /// Only Enter is handled; other keys pass through to the text box.
        /// </summary>
        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            if (((KeyPressEventArgs)e).KeyChar == ((char)Keys.Enter))
            {
                ((KeyPressEventArgs)e).Handled = true;

                // Validation is sent to the logic before the local check, so the logic has seen
                // the text when Add is triggered.
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);

                // Add is only triggered when the quantity box validates, so Enter doubles as the
                // Add button.
                if (ValidateQuantityInnerTextBox(TextQuantity))
                {
                    ButtonAdd.CustomClick();
                }
            }
        }

        /// <summary>
        /// Paint is forwarded to the base screen's OnPaint overload taking sender and arguments.
        /// </summary>
        private void CreditNoteLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
