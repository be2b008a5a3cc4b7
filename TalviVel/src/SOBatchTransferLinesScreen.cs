/*
 * Shows the lines of a sales order document in a scrolling list, with a document number header, a
 * target bin field and a batch field, and passes every user action to the event object returned by
 * ScreenEvents. Button clicks, the OK and cancel commands, field validation and list focus changes
 * each call one method on that object. That object then drives the screen back through the public
 * Fill, Set, Clear, Focus and TryGet methods. The repeater's DataSource and FocusedIndex are the
 * state all those methods share, and the first call to FillSalesOrderLines binds the list that
 * later fills read back.
 */
using System;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using VelmeDor;
using System.Collections.Generic;
using BXMobileLMSData;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor;
using MelneTor.Screens;
using MelneTor.Events;
using System.Globalization;

namespace TalviVel.Screens
{
    /// <summary>
    /// Represents the UI of the SO batch transfer line screen.
    /// </summary>
    public class SOBatchTransferLinesScreen : LMSScreenBase, ISOBatchTransferLinesScreen
    {
        /// <summary>
        /// Marks that no lines have been bound yet, so the first fill binds without comparing
        /// against an earlier list.
        /// </summary>
        private bool myFirstReload = true;

        /// <summary>
        /// Every step after InitializeComponent uses fields that it creates, so those steps must
        /// stay after that call.
        /// </summary>
        public SOBatchTransferLinesScreen()
        {
            InitializeComponent();

            // The two flags in each row are drawn as images rather than as text, so they are set
            // up as image values with their image types.
            ValueElementAvailableStocksInWarehouse.ValueType = Types.Image;
            ValueElementAvailableStocksInWarehouse.ImageType = ImageType.CheckMark;
            ValueElementIsPrepared.ValueType = Types.Image;
            ValueElementIsPrepared.ImageType = ImageType.CheckMark;

            // The hidden panel is the row template the repeater copies for each line; the scroll
            // bar is assigned again after InitializeComponent so both links hold together.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        #region Visual Components

        /// <summary>
        /// Identifier of the only entry in Options, matched in OnOptionClicked to raise the cancel
        /// event.
        /// </summary>
        private const int OPTION_CANCEL = 1;
        private System.ComponentModel.IContainer components;
        private BXLabelledStaticTextBox TextDocNumber;
        protected BXLabelledTextBox TextBatch;
        protected VScrollBar ScrollBarDataRepeater;
        protected BXDataRepeater DataRepeater;
        protected System.Windows.Forms.Panel PanelDataRepeater;
        protected BXDataRepeaterValueElement ValueElementItem;
        protected BXDataRepeaterValueElement ValueElementLineNumber;
        protected BXDataRepeaterValueElement ValueElementStatus;
        protected BXDataRepeaterValueElement ValueElementQuantityDetails;
        protected BXDataRepeaterValueElement ValueElementWH;
        private BXDataRepeaterValueElement ValueElementIsPrepared;
        private BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouse;
        private BXDataRepeaterValueElement ValueElementDistNumber;
        protected BXLabelledSeparatorTextBox TextBinLocationTo;
        private BXButton ButtonFindStocks;
        private BXButton ButtonDelete;
        private BXButton ButtonDetails;

        /// <summary>
        /// The component container is disposed only when disposing is true, and the base Dispose is
        /// always called with the same flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextDocNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextBatch = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementDistNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementStatus = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementWH = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementLineNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementAvailableStocksInWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.TextBinLocationTo = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.ButtonFindStocks = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonDelete = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonDetails = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextDocNumber
            // 
            this.TextDocNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDocNumber.Caption = "DocumentNumberShort";
            this.TextDocNumber.CFLButtonEnabled = false;
            this.TextDocNumber.ForeColor = System.Drawing.Color.Black;
            this.TextDocNumber.LabelWidthPercent = 30;
            this.TextDocNumber.Location = new System.Drawing.Point(3, 3);
            this.TextDocNumber.Name = "TextDocNumber";
            this.TextDocNumber.Size = new System.Drawing.Size(234, 21);
            this.TextDocNumber.TabIndex = 0;
            this.TextDocNumber.TabStop = false;
            this.TextDocNumber.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextDocNumber.TranslateCaption = true;
            // 
            // TextBatch
            // 
            this.TextBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBatch.Caption = "BatchNumberShort";
            this.TextBatch.CFLButtonEnabled = false;
            this.TextBatch.ForeColor = System.Drawing.Color.Black;
            this.TextBatch.LabelWidthPercent = 30;
            this.TextBatch.Location = new System.Drawing.Point(3, 49);
            this.TextBatch.MaxLength = 32767;
            this.TextBatch.MultiLine = false;
            this.TextBatch.Name = "TextBatch";
            this.TextBatch.PasswordChar = '\0';
            this.TextBatch.ReadOnly = false;
            this.TextBatch.Size = new System.Drawing.Size(234, 21);
            this.TextBatch.TabIndex = 2;
            this.TextBatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBatch.TranslateCaption = true;
            this.TextBatch.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBatch_TextBoxValidating);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 72);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 166);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 72);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 166);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementDistNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementStatus);
            this.PanelDataRepeater.Controls.Add(this.ValueElementWH);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
            this.PanelDataRepeater.Controls.Add(this.ValueElementAvailableStocksInWarehouse);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 73);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementDistNumber
            // 
            this.ValueElementDistNumber.DataField = "UIDistNumber";
            this.ValueElementDistNumber.Location = new System.Drawing.Point(47, 37);
            this.ValueElementDistNumber.Name = "ValueElementDistNumber";
            this.ValueElementDistNumber.Size = new System.Drawing.Size(80, 15);
            this.ValueElementDistNumber.TabIndex = 22;
            this.ValueElementDistNumber.TabStop = false;
            this.ValueElementDistNumber.Text = "DistNumber";
            this.ValueElementDistNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDistNumber.UoM = "a";
            // 
            // ValueElementStatus
            // 
            this.ValueElementStatus.DataField = "UILineStatus";
            this.ValueElementStatus.Location = new System.Drawing.Point(3, 20);
            this.ValueElementStatus.Name = "ValueElementStatus";
            this.ValueElementStatus.Size = new System.Drawing.Size(43, 15);
            this.ValueElementStatus.TabIndex = 12;
            this.ValueElementStatus.TabStop = false;
            this.ValueElementStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementStatus.UoM = "a";
            // 
            // ValueElementWH
            // 
            this.ValueElementWH.DataField = "UIWarehouse";
            this.ValueElementWH.Location = new System.Drawing.Point(47, 20);
            this.ValueElementWH.Name = "ValueElementWH";
            this.ValueElementWH.Size = new System.Drawing.Size(169, 15);
            this.ValueElementWH.TabIndex = 15;
            this.ValueElementWH.TabStop = false;
            this.ValueElementWH.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementWH.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
            this.ValueElementQuantityDetails.Location = new System.Drawing.Point(128, 37);
            this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            this.ValueElementQuantityDetails.Size = new System.Drawing.Size(88, 15);
            this.ValueElementQuantityDetails.TabIndex = 16;
            this.ValueElementQuantityDetails.TabStop = false;
            this.ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantityDetails.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItemCode";
            this.ValueElementItem.Location = new System.Drawing.Point(47, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(169, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementLineNumber
            // 
            this.ValueElementLineNumber.DataField = "UILineNumber";
            this.ValueElementLineNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementLineNumber.Name = "ValueElementLineNumber";
            this.ValueElementLineNumber.Size = new System.Drawing.Size(43, 15);
            this.ValueElementLineNumber.TabIndex = 14;
            this.ValueElementLineNumber.TabStop = false;
            this.ValueElementLineNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementLineNumber.UoM = "a";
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
            this.ValueElementIsPrepared.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementIsPrepared.UoM = "";
            // 
            // ValueElementAvailableStocksInWarehouse
            // 
            this.ValueElementAvailableStocksInWarehouse.DataField = "UIAvailableStocksInWarehouse";
            this.ValueElementAvailableStocksInWarehouse.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementAvailableStocksInWarehouse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ValueElementAvailableStocksInWarehouse.Location = new System.Drawing.Point(21, 39);
            this.ValueElementAvailableStocksInWarehouse.Name = "ValueElementAvailableStocksInWarehouse";
            this.ValueElementAvailableStocksInWarehouse.Size = new System.Drawing.Size(11, 11);
            this.ValueElementAvailableStocksInWarehouse.TabIndex = 21;
            this.ValueElementAvailableStocksInWarehouse.TabStop = false;
            this.ValueElementAvailableStocksInWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementAvailableStocksInWarehouse.UoM = "";
            // 
            // TextBinLocationTo
            // 
            this.TextBinLocationTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocationTo.Caption = "BinLocationToShort";
            this.TextBinLocationTo.CFLButtonEnabled = false;
            this.TextBinLocationTo.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocationTo.IsRemoveSeparator = true;
            this.TextBinLocationTo.LabelWidthPercent = 30;
            this.TextBinLocationTo.Location = new System.Drawing.Point(3, 26);
            this.TextBinLocationTo.MaxLength = 32767;
            this.TextBinLocationTo.MultiLine = false;
            this.TextBinLocationTo.Name = "TextBinLocationTo";
            this.TextBinLocationTo.PasswordChar = '\0';
            this.TextBinLocationTo.ReadOnly = false;
            this.TextBinLocationTo.Separator = " * ";
            this.TextBinLocationTo.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocationTo.TabIndex = 1;
            this.TextBinLocationTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBinLocationTo.TranslateCaption = true;
            this.TextBinLocationTo.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocationTo_TextBoxValidating);
            // 
            // ButtonFindStocks
            // 
            this.ButtonFindStocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonFindStocks.ForeColor = System.Drawing.Color.White;
            this.ButtonFindStocks.IsAccessible = false;
            this.ButtonFindStocks.Location = new System.Drawing.Point(2, 240);
            this.ButtonFindStocks.Name = "ButtonFindStocks";
            this.ButtonFindStocks.Size = new System.Drawing.Size(77, 25);
            this.ButtonFindStocks.TabIndex = 3;
            this.ButtonFindStocks.TabStop = false;
            this.ButtonFindStocks.Text = "FindStocks";
            this.ButtonFindStocks.TranslateText = true;
            this.ButtonFindStocks.Click += new System.EventHandler(this.ButtonFindStocks_Click);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDelete.ForeColor = System.Drawing.Color.White;
            this.ButtonDelete.IsAccessible = false;
            this.ButtonDelete.Location = new System.Drawing.Point(160, 240);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(77, 25);
            this.ButtonDelete.TabIndex = 5;
            this.ButtonDelete.TabStop = false;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.TranslateText = true;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // ButtonDetails
            // 
            this.ButtonDetails.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDetails.ForeColor = System.Drawing.Color.White;
            this.ButtonDetails.IsAccessible = false;
            this.ButtonDetails.Location = new System.Drawing.Point(81, 240);
            this.ButtonDetails.Name = "ButtonDetails";
            this.ButtonDetails.Size = new System.Drawing.Size(77, 25);
            this.ButtonDetails.TabIndex = 4;
            this.ButtonDetails.TabStop = false;
            this.ButtonDetails.Text = "Details";
            this.ButtonDetails.TranslateText = true;
            this.ButtonDetails.Click += new System.EventHandler(this.ButtonDetails_Click);
            // 
            // SOBatchTransferLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SOBatchTransfer";
            this.Controls.Add(this.ButtonDetails);
            this.Controls.Add(this.ButtonDelete);
            this.Controls.Add(this.ButtonFindStocks);
            this.Controls.Add(this.TextBinLocationTo);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextBatch);
            this.Controls.Add(this.TextDocNumber);
            this.Name = "SOBatchTransferLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SOBatchTransferLinesScreen_Paint);
            this.Controls.SetChildIndex(this.TextDocNumber, 0);
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextBinLocationTo, 0);
            this.Controls.SetChildIndex(this.ButtonFindStocks, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.ButtonDetails, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Visual Components

        #region ISOBatchTransferLinesScreen Members

        public SOBatchTransferLinesEvents ScreenEvents
        {
            // The event handler set on the base screen must be a SalesOrderLinesEvents object of
            // this type, or every button and field handler here throws on the cast.
            get { return (SOBatchTransferLinesEvents) AppLogicEventHandler; }
        }

        /// <summary>
        /// Labels the OK command with the localized Done text; pressing it reaches OnOKClicked.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return L.Done;
            }
        }

        /// <summary>
        /// Builds a new one-item list on each read, so the only option offered is Cancel with id
        /// OPTION_CANCEL.
        /// </summary>
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                List<OptionItem> result = new List<OptionItem>();
                result.Add(new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL });
                return result;
            }
        }

        /// <summary>
        /// Single place where a line list is assigned to the repeater, used by both the first fill
        /// and later rebinds.
        /// </summary>
        private void FillDataRepeater(List<SalesOrderLineUI> salesOrderLines)
        {
            DataRepeater.DataSource = salesOrderLines;
        }

        /// <summary>
        /// When no rebind is needed the call returns with the old list still bound, so the list
        /// passed in is not kept and the current rows and focus stay as they were.
        /// </summary>
        public void FillSalesOrderLines(List<SalesOrderLineUI> salesOrderLines, bool uomChanged)
        {
            // The first fill always binds the list as given, so there is no previous source to
            // compare against; later fills cast DataSource back to a List<SalesOrderLineUI>, which
            // relies on this first bind having stored one.
            if (myFirstReload)
            {
                FillDataRepeater(salesOrderLines);
                myFirstReload = false;
                return;
            }

            // The previous list is read back only to compare it; a null DataSource casts to null
            // and is passed to AreTheSame as it stands.
            List<SalesOrderLineUI> oldLines = (List<SalesOrderLineUI>)DataRepeater.DataSource;

            // Rebinding resets the repeater, so it is skipped when the lines are unchanged; a unit
            // of measure change, a difference in lines or demo mode always forces a rebind.
            if (uomChanged || !SalesOrderLineUI.AreTheSame(salesOrderLines, oldLines) || AppLogic.DemoMode)
            {
                FillDataRepeater(salesOrderLines);
            }
        }

        #endregion ISOBatchTransferLinesScreen Members

        #region Screen Events

        /// <summary>
        /// Runs the base OK handling first, then reports Done to the event object.
        /// </summary>
        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnDone_Pressed();
        }

        public override void OnOptionClicked(int id)
        {
            // The base handler runs first; only the cancel option is acted on here, and other ids
            // are ignored.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed();
                    break;
            }
        }

        /// <summary>
        /// Each of the three buttons only forwards its click to the matching event method, reading
        /// no state here.
        /// </summary>
        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }

        private void ButtonDetails_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnDetails_Pressed();
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnDelete_Pressed();
        }

        private void TextBatch_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The emptiness test is taken before the event handler runs, since that handler may
            // clear or change the batch text. An empty batch sends focus back to the target bin;
            // otherwise focus stays on the batch for the next scan.
            bool val = string.IsNullOrEmpty(TextBatch.Text);

            ScreenEvents.OnTextBatch_Validating(TextBatch.Text);

            if (val)
                FocusOnBinLocationTo();
            else
                FocusOnBatch();
        }

        /// <summary>
        /// Unlike the batch field, the target bin field passes its text as typed and leaves all
        /// focus handling to the event object.
        /// </summary>
        private void TextBinLocationTo_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextBinLocationTo_Validating(TextBinLocationTo.Text);
        }

        public void SetDocNumberText(int docNum)
        {
            // Invariant culture keeps the document number free of group separators on any device
            // locale, e.g. 12345 shows as "12345".
            TextDocNumber.Text = docNum.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets the shown target bin text directly, with no check on the value passed.
        /// </summary>
        public void SetBinLocationToText(string location)
        {
            TextBinLocationTo.Text = location;
        }

        /// <summary>
        /// Called by the batch validator when the batch is empty, and public so the event object
        /// can also move focus here.
        /// </summary>
        public void FocusOnBinLocationTo()
        {
            TextBinLocationTo.Focus();
        }

        public void ClearBinLocationTo()
        {
            TextBinLocationTo.Text = string.Empty;
        }

        public void FocusOnBatch()
        {
            TextBatch.Focus();
        }

        public void ClearBatch()
        {
            // Setting empty text means the next batch validation sees an empty field and sends
            // focus to the target bin.
            TextBatch.Text = string.Empty;
        }

        /// <summary>
        /// Focuses row 0 only when lines exist; with no source or an empty list the focused index
        /// is left as it was.
        /// </summary>
        public void FocusOnFirstListElement()
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                DataRepeater.FocusedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the focused line's item code, or null when the list is missing or empty or has
        /// no focused row.
        /// </summary>
        public string TryGetDataRepeaterFocusedItem()
        {
            string result = null;
            // The index guard covers an unfocused list (-1); the cast result is dereferenced
            // directly, so each source entry must be a SalesOrderLineUI.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
            {
                result = ((DataRepeater.DataSource[DataRepeater.FocusedIndex] as SalesOrderLineUI)).ItemCode;
            }
            return result;
        }

        /// <summary>
        /// Uses the same guards as TryGetDataRepeaterFocusedItem and returns the warehouse code
        /// instead.
        /// </summary>
        public string TryGetDataRepeaterFocusedWH()
        {
            string result = null;
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
            {
                result = ((DataRepeater.DataSource[DataRepeater.FocusedIndex] as SalesOrderLineUI)).WarehouseCode;
            }
            return result;
        }

        /// <summary>
        /// Uses the same guards again and returns the bin code; a null result cannot tell no
        /// focused row apart from a line whose BinCode is null.
        /// </summary>
        public string TryGetDataRepeaterFocusedBin()
        {
            string result = null;
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
            {
                result = ((DataRepeater.DataSource[DataRepeater.FocusedIndex] as SalesOrderLineUI)).BinCode;
            }
            return result;
        }

        /// <summary>
        /// Returns the whole focused line or null; unlike the three code getters, a source entry of
        /// another type also yields null here rather than being dereferenced.
        /// </summary>
        public SalesOrderLineUI TryGetDataRepeaterFocusedOrderLine()
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
            {
                return DataRepeater.DataSource[DataRepeater.FocusedIndex] as SalesOrderLineUI;
            }
            return null;
        }

        public void TrySetDataRepeaterFocusedItemAndLocation(string itemCode, string whCode, string binCode)
        {
            // Item and warehouse must both be present to search; the bin may be null or empty and
            // is compared as it stands, so a line with no bin matches only a null or empty binCode
            // of the same kind.
            if (string.IsNullOrEmpty(itemCode) || string.IsNullOrEmpty(whCode))
            {
                return;
            }

            // With no source or no rows nothing is searched and the focus is left alone.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                // The source is read back as the typed list that FillSalesOrderLines binds, so
                // FindIndex can test each line's codes.
                List<SalesOrderLineUI> salesOrderDataSource = DataRepeater.DataSource as List<SalesOrderLineUI>;

                // FindIndex returns -1 when no line matches all three codes, which clears the
                // focus; the focus-changed handler then moves it to row 0 when rows exist.
                int index = salesOrderDataSource.FindIndex(delegate(SalesOrderLineUI line) {
                        // String equality compares by value and case, so "A1" does not match "a1";
                        // the first match wins, e.g. with two lines sharing all three codes at
                        // rows 1 and 3, index becomes 1.
                        return line.ItemCode == itemCode && line.WarehouseCode == whCode && line.BinCode == binCode;
                    });

                // Setting the index only when it differs avoids raising a focus change, and the
                // event it sends, for a row already focused.
                if (DataRepeater.FocusedIndex != index)
                {
                    DataRepeater.FocusedIndex = index;
                }
            }
        }

        /// <summary>
        /// Reports each focus change the repeater raises to the event object, passing the item now
        /// focused.
        /// </summary>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused item is cast straight to SalesOrderLine, so the repeater's source must
            // hold objects of that type or this throws.
            ScreenEvents.OnFocused_Changed((SalesOrderLine)DataRepeater.FocusedItem);

            // An empty focus with lines present snaps back to the first row, so the screen never
            // rests with rows shown and none selected; the focus event has already been raised
            // with the unfocused item before this.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex == -1)
            {
                DataRepeater.FocusedIndex = 0;
            }
        }

        /// <summary>
        /// Forwards the form's Paint event to the two-argument OnPaint with the same sender and
        /// arguments.
        /// </summary>
        private void SOBatchTransferLinesScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            OnPaint(sender, e);
        }

        #endregion
    }
}
