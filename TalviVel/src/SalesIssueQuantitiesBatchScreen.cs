/*
 * Shows the quantity and batch entry screen for a sales issue, adding an item scan box above the
 * inherited bin location, batch, unit and quantity fields. The inherited print button is
 * relabelled "FindStocks" and its click is forwarded to the screen's events object, as are item
 * scan validation and paint. The events object takes AppLogicEventHandler cast to
 * SalesIssueQuantitiesBatchEvents, so every forwarded handler needs that handler set first. Public
 * methods let the events side set the caption, fill, focus, show or hide the scan box; hiding it
 * also compacts the layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    /// <summary>
    /// Screen to enter quantity and bin location batches
    /// </summary>
    public class SalesIssueQuantitiesBatchScreen : QuantitiesBatchBaseScreen, ISalesIssueQuantitiesBatchScreen
    {
        #region DESIGNER

        private IContainer components;
        /// <summary>
        /// Item scan box placed at y=26, above TextBinLocation (y=49); its " * " separator matches
        /// the text built in SetItemScan.
        /// </summary>
        protected BXLabelledSeparatorTextBox TextItemScan;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reuses the inherited controls and only moves them down or restyles them, making room for
        /// TextItemScan at the top of the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextItemScan = new BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.TextBinLocation.Location = new Point(3, 49);
            this.TextBinLocation.TabIndex = 2;
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.DataRepeater.Location = new Point(2, 141);
            this.DataRepeater.Size = new Size(220, 97);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new Point(3, 142);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new Point(222, 141);
            this.ScrollBarDataRepeater.Size = new Size(15, 97);
            // 
            // TextItem
            // 
            this.TextItem.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.TextQuantity.Location = new Point(2, 118);
            this.TextQuantity.TabIndex = 5;
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.ButtonUpdate.Location = new Point(197, 118);
            this.ButtonUpdate.TabIndex = 7;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.ButtonPrint.TabIndex = 8;
            this.ButtonPrint.Text = "FindStocks";
            this.ButtonPrint.Click += new EventHandler(this.ButtonFindStocks_Click);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.TextTotalQuantity.TabIndex = 9;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.ButtonAdd.Location = new Point(157, 118);
            this.ButtonAdd.TabIndex = 6;
            // 
            // TextBatch
            // 
            this.TextBatch.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.TextBatch.Location = new Point(3, 72);
            this.TextBatch.TabIndex = 3;
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.TextUoM.Location = new Point(3, 95);
            this.TextUoM.TabIndex = 4;
            // 
            // TextItemScan
            // 
            this.TextItemScan.BackColor = Color.FromArgb(247, 247, 247);
            this.TextItemScan.Caption = "Item";
            this.TextItemScan.CFLButtonEnabled = false;
            this.TextItemScan.ForeColor = Color.Black;
            this.TextItemScan.IsRemoveSeparator = true;
            this.TextItemScan.LabelWidthPercent = 30;
            this.TextItemScan.Location = new Point(3, 26);
            this.TextItemScan.MaxLength = 32767;
            this.TextItemScan.MultiLine = false;
            this.TextItemScan.Name = "TextItemScan";
            this.TextItemScan.PasswordChar = '\0';
            this.TextItemScan.ReadOnly = false;
            this.TextItemScan.Separator = " * ";
            this.TextItemScan.Size = new Size(234, 21);
            this.TextItemScan.TabIndex = 1;
            this.TextItemScan.TextAlign = HorizontalAlignment.Left;
            this.TextItemScan.TranslateCaption = true;
            this.TextItemScan.TextBoxValidating += new CancelEventHandler(this.TextItemScan_TextBoxValidating);
            // 
            // SalesIssueQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Caption = "SalesOrder";
            this.Controls.Add(this.TextItemScan);
            this.Name = "SalesIssueQuantitiesBatchScreen";
            this.Paint += new PaintEventHandler(this.SalesIssueQuantitiesBatchScreen_Paint);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.Controls.SetChildIndex(this.TextItemScan, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region EVENT HANDLING

        /// <summary>
        /// Gets the screen's events handler.
        /// </summary>
        public SalesIssueQuantitiesBatchEvents ScreenEvents
        {
            // A null handler passes the cast and fails later when a member is called on it; a
            // handler of another type throws InvalidCastException here.
            get { return (SalesIssueQuantitiesBatchEvents)AppLogicEventHandler; }
        }

        #endregion EVENT HANDLING

        #region CONSTRUCTION

        /// <summary>
        /// Creates a Sales issue quantities batch screen 
        /// </summary>
        public SalesIssueQuantitiesBatchScreen()
        {
            InitializeComponent();
            // Runs after InitializeComponent has attached ButtonFindStocks_Click, so the button
            // only raises find stocks; removing a delegate that is not attached does nothing.
            ButtonPrint.Click -= OnPrint_Pressed;
        }
        #endregion CONSTRUCTION

        #region METHODS
        /// <summary>
        /// Sets the screen's caption
        /// </summary>
        /// <param name="caption">Caption to set</param>
        public void SetCaption(string caption)
        {
            Caption = caption;
        }

        /// <summary>
        /// Sets the focus on the item scan text box
        /// </summary>
        public void FocusOnItemScan()
        {
            TextItemScan.Focus();
        }

        /// <summary>
        /// Sets the item scan box for a particular item
        /// </summary>
        /// <param name="item"> Item to set</param>
        public void SetItemScan(Item item)
        {
            // Null clears the box; otherwise code and name join with " * ", e.g. "A1" and "Pen"
            // give "A1 * Pen".
            TextItemScan.Text = item == null ? string.Empty : item.ItemCode + " * " + item.ItemName;
        }

        /// <summary>
        /// Disable item scan box and adjust location and height of other text boxes, buttons, and data repeater
        /// </summary>
        public void DisableItemScan()
        {
            TextItemScan.Visible = false;
            // Reads TextQuantity's y before TextQuantity itself moves: 118 + 1 = 119, and the
            // height grows by 21 (97 to 118), so the bottom stays near 238.
            DataRepeater.Location = new Point(DataRepeater.Location.X, TextQuantity.Location.Y + 1);
            DataRepeater.Size = new Size(DataRepeater.Size.Width, DataRepeater.Size.Height + TextItemScan.Size.Height);
            // Each control takes the old y of the one above, read before that one moves: quantity
            // and buttons go to 95, unit to 72, batch to 49, bin location to 26. Positions are
            // relative to current ones, so each further call shifts them up again.
            TextQuantity.Location = new Point(TextQuantity.Location.X, TextUoM.Location.Y);
            ButtonAdd.Location = new Point(ButtonAdd.Location.X, TextUoM.Location.Y);
            ButtonUpdate.Location = new Point(ButtonUpdate.Location.X, TextUoM.Location.Y);
            TextUoM.Location = new Point(TextUoM.Location.X, TextBatch.Location.Y);
            TextBatch.Location = new Point(TextBatch.Location.X, TextBinLocation.Location.Y);
            TextBinLocation.Location = new Point(TextBinLocation.Location.X, TextItemScan.Location.Y);
        }

        /// <summary>
        /// Enables the item scan box
        /// </summary>
        public void EnableItemScan()
        {
            // Only restores visibility; the layout changed by DisableItemScan is left as it is.
            TextItemScan.Visible = true;
        }

        #region EVENT HANDLERS
        /// <summary>
        /// Find stocks button event handler
        /// </summary>
        /// <param name="sender">Sender of button click event</param>
        /// <param name="e">Event arguments</param>
        void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }

        /// <summary>
        /// Item text box validating event handler
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        void TextItemScan_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Passes the raw text, which may hold a "code * name" pair, and never sets e.Cancel,
            // so this handler does not keep focus in the box.
            ScreenEvents.OnTextItem_Validating(TextItemScan.Text);
        }

        /// <summary>
        /// Event handler for form paint event
        /// </summary>
        private void SalesIssueQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards to the inherited two-argument OnPaint.
            OnPaint(sender, e);
        }

        #endregion EVENT HANDLERS

        #endregion
    }
}
