/*
 * Lets the user look up stock by warehouse or bin location, item and batch or serial. Field
 * validation, choose-from-list clicks, list focus changes, the buttons, the OK (reload) action and
 * the Back option are all passed to the QueryStocksEvents handler taken from AppLogicEventHandler.
 * The handler sends results back through FillDataRepeater, which builds the display strings on
 * each BinLocationStock, binds the list to the repeater and shows a total only when every row has
 * the same UoM. Other public setters, clearers and focus methods let the handler drive the input
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFramework;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    public class QueryStocksScreen : LMSScreenBase, IQueryStocksScreen
    {
        #region Options Constants
        /// <summary>
        /// ID of the single entry returned by Options; OnOptionClicked compares against it to run
        /// the Back action.
        /// </summary>
        protected const int OPTION_BACK = 1;
        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        protected Panel PanelDataRepeater;
        protected BXDataRepeaterValueElement ValueElementItemCode;
        protected BXDataRepeaterValueElement ValueElementQuantity;
        protected BXDataRepeaterValueElement ValueElementBinLocation;
        protected VScrollBar ScrollBarDataRepeater;
        protected BXLabelledSeparatorTextBox TextWHBinLocation;
        protected BXLabelledSeparatorTextBox TextItem;
        protected BXLabelledTextBox TextBatch;
        protected BXDataRepeater DataRepeater;
        protected BXLabelledStaticTextBox TextTotalQuantity;
        protected BXButton ButtonPrint;
        protected BXButton ButtonSerialBatchDetails;
        protected BXLabelledStaticTextBox TextUoM;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new VScrollBar();
            this.PanelDataRepeater = new Panel();
            this.ValueElementQuantity = new BXDataRepeaterValueElement();
            this.ValueElementBinLocation = new BXDataRepeaterValueElement();
            this.ValueElementItemCode = new BXDataRepeaterValueElement();
            this.DataRepeater = new BXDataRepeater();
            this.TextBatch = new BXLabelledTextBox();
            this.TextItem = new BXLabelledSeparatorTextBox();
            this.TextWHBinLocation = new BXLabelledSeparatorTextBox();
            this.TextTotalQuantity = new BXLabelledStaticTextBox();
            this.ButtonPrint = new BXButton();
            this.ButtonSerialBatchDetails = new BXButton();
            this.TextUoM = new BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new Point(222, 95);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new Size(15, 143);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinLocation);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItemCode);
            this.PanelDataRepeater.Location = new Point(3, 96);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIOnHandQuantity";
            this.ValueElementQuantity.Location = new Point(130, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new Size(86, 15);
            this.ValueElementQuantity.TabIndex = 14;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.TextAlign = HorizontalAlignment.Left;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.DataField = "UIBinLocationCode";
            this.ValueElementBinLocation.Location = new Point(3, 20);
            this.ValueElementBinLocation.Name = "ValueElementBinLocation";
            this.ValueElementBinLocation.Size = new Size(120, 15);
            this.ValueElementBinLocation.TabIndex = 13;
            this.ValueElementBinLocation.TabStop = false;
            this.ValueElementBinLocation.TextAlign = HorizontalAlignment.Left;
            this.ValueElementBinLocation.UoM = "a";
            // 
            // ValueElementItemCode
            // 
            this.ValueElementItemCode.DataField = "UIItemCode";
            this.ValueElementItemCode.Location = new Point(3, 3);
            this.ValueElementItemCode.Name = "ValueElementItemCode";
            this.ValueElementItemCode.Size = new Size(213, 15);
            this.ValueElementItemCode.TabIndex = 12;
            this.ValueElementItemCode.TabStop = false;
            this.ValueElementItemCode.TextAlign = HorizontalAlignment.Left;
            this.ValueElementItemCode.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = Color.Black;
            this.DataRepeater.Location = new Point(2, 95);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new Size(220, 143);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextBatch
            // 
            this.TextBatch.BackColor = Color.FromArgb(247, 247, 247);
            this.TextBatch.Caption = "BatchOrSerialShort";
            this.TextBatch.CFLButtonEnabled = false;
            this.TextBatch.ForeColor = Color.Black;
            this.TextBatch.LabelWidthPercent = 30;
            this.TextBatch.Location = new Point(3, 49);
            this.TextBatch.MaxLength = 32767;
            this.TextBatch.MultiLine = false;
            this.TextBatch.Name = "TextBatch";
            this.TextBatch.PasswordChar = '\0';
            this.TextBatch.ReadOnly = false;
            this.TextBatch.Size = new Size(234, 21);
            this.TextBatch.TabIndex = 3;
            this.TextBatch.TextAlign = HorizontalAlignment.Left;
            this.TextBatch.TranslateCaption = true;
            this.TextBatch.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBatch_TextBoxValidating);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = Color.FromArgb(247, 247, 247);
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = true;
            this.TextItem.ForeColor = Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new Point(3, 26);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new Size(234, 21);
            this.TextItem.TabIndex = 2;
            this.TextItem.TextAlign = HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.CFLClick += new EventHandler(this.TextItem_CFLClick);
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // TextWHBinLocation
            // 
            this.TextWHBinLocation.BackColor = Color.FromArgb(247, 247, 247);
            this.TextWHBinLocation.Caption = "WarehouseOrBinLocationShort";
            this.TextWHBinLocation.CFLButtonEnabled = true;
            this.TextWHBinLocation.ForeColor = Color.Black;
            this.TextWHBinLocation.IsRemoveSeparator = true;
            this.TextWHBinLocation.LabelWidthPercent = 30;
            this.TextWHBinLocation.Location = new Point(3, 3);
            this.TextWHBinLocation.MaxLength = 32767;
            this.TextWHBinLocation.MultiLine = false;
            this.TextWHBinLocation.Name = "TextWHBinLocation";
            this.TextWHBinLocation.PasswordChar = '\0';
            this.TextWHBinLocation.ReadOnly = false;
            this.TextWHBinLocation.Separator = " * ";
            this.TextWHBinLocation.Size = new Size(234, 21);
            this.TextWHBinLocation.TabIndex = 1;
            this.TextWHBinLocation.TextAlign = HorizontalAlignment.Left;
            this.TextWHBinLocation.TranslateCaption = true;
            this.TextWHBinLocation.CFLClick += new EventHandler(this.TextWHBinLocation_CFLClick);
            this.TextWHBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWHBinLocation_TextBoxValidating);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.BackColor = Color.FromArgb(247, 247, 247);
            this.TextTotalQuantity.Caption = "TotalShort";
            this.TextTotalQuantity.CFLButtonEnabled = false;
            this.TextTotalQuantity.ForeColor = Color.Black;
            this.TextTotalQuantity.LabelWidthPercent = 30;
            this.TextTotalQuantity.Location = new Point(157, 244);
            this.TextTotalQuantity.Name = "TextTotalQuantity";
            this.TextTotalQuantity.Size = new Size(81, 21);
            this.TextTotalQuantity.TabIndex = 6;
            this.TextTotalQuantity.TabStop = false;
            this.TextTotalQuantity.TextAlign = ContentAlignment.TopLeft;
            this.TextTotalQuantity.TranslateCaption = true;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonPrint.ForeColor = Color.White;
            this.ButtonPrint.IsAccessible = false;
            this.ButtonPrint.Location = new Point(2, 240);
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.Size = new Size(70, 25);
            this.ButtonPrint.TabIndex = 4;
            this.ButtonPrint.TabStop = false;
            this.ButtonPrint.Text = "Print";
            this.ButtonPrint.TranslateText = true;
            this.ButtonPrint.Click += new EventHandler(this.ButtonPrint_Click);
            // 
            // ButtonSerialBatchDetails
            // 
            this.ButtonSerialBatchDetails.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonSerialBatchDetails.ForeColor = Color.White;
            this.ButtonSerialBatchDetails.IsAccessible = false;
            this.ButtonSerialBatchDetails.Location = new Point(74, 240);
            this.ButtonSerialBatchDetails.Name = "ButtonSerialBatchDetails";
            this.ButtonSerialBatchDetails.Size = new Size(80, 25);
            this.ButtonSerialBatchDetails.TabIndex = 5;
            this.ButtonSerialBatchDetails.TabStop = false;
            this.ButtonSerialBatchDetails.Text = "SerialBatchDetails";
            this.ButtonSerialBatchDetails.TranslateText = true;
            this.ButtonSerialBatchDetails.Click += new EventHandler(this.ButtonSerialBatchDetails_Click);
            // 
            // TextUoM
            // 
            this.TextUoM.BackColor = Color.FromArgb(247, 247, 247);
            this.TextUoM.Caption = "UoM";
            this.TextUoM.CFLButtonEnabled = false;
            this.TextUoM.ForeColor = Color.Black;
            this.TextUoM.LabelWidthPercent = 30;
            this.TextUoM.Location = new Point(3, 72);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new Size(234, 21);
            this.TextUoM.TabIndex = 13;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = ContentAlignment.TopLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new EventHandler(this.TextUoM_CFLClick);
            // 
            // QueryStocksScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Caption = "QueryStocks";
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.ButtonSerialBatchDetails);
            this.Controls.Add(this.ButtonPrint);
            this.Controls.Add(this.TextTotalQuantity);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextBatch);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextWHBinLocation);
            this.Name = "QueryStocksScreen";
            this.Paint += new PaintEventHandler(this.QueryStocksScreen_Paint);
            this.Controls.SetChildIndex(this.TextWHBinLocation, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.ButtonSerialBatchDetails, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Backing value for OKCaption; it starts as the localized Reload text because OnOKClicked
        /// triggers a reload.
        /// </summary>
        protected string myOKCaption = L.Reload;
        
        public QueryStocksScreen()
        {
            InitializeComponent();
            // Gives the repeater the hidden panel whose three value elements are bound to
            // UIItemCode, UIBinLocationCode and UIOnHandQuantity.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            // The serial/batch button starts hidden; ShowSerBatButton must be called to reveal it.
            HideSerBatButton();
        }

        public QueryStocksEvents ScreenEvents
        {
            // The cast throws InvalidCastException if the attached handler is not a
            // QueryStocksEvents, so every event forwarder below depends on it.
            get { return (QueryStocksEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get
            {
                return myOKCaption;
            }
            set
            {
                // Writes both the backing field and OKCaptionSilent, so the getter returns the
                // value that was just set.
                OKCaptionSilent = myOKCaption = value;
            }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] {
                                        new OptionItem  () { Caption = L.Back, ID = OPTION_BACK }
                                        };
            }
        }

        public bool IsStockInfo { get; set; }

        public bool IsLocationSelectionEnabled { get; set; }

        public bool IsBatchSelectionEnabled { get; set; }

        /// <summary>
        /// Works out display values in place on each row, then binds the list. Example: ItemCode
        /// "A1", ItemName "Bolt", OnHandQuantity 5, multiplier 0 gives UIItemCode "A1 * Bolt" and
        /// UIOnHandQuantity "5" (formatted with QuantityFormat) plus the UoM. A null list skips the
        /// loop, binds null and hides the total.
        /// </summary>
        public virtual void FillDataRepeater(List<BinLocationStock> binStocks)
        {
            if (binStocks != null)
            {
                foreach (BinLocationStock binStock in binStocks)
                {
                    binStock.UIItemCode = binStock.ItemCode + " * " + binStock.ItemName; // Do not change the * separator
                    // Rows with no bin code show the localized warehouse label and the warehouse
                    // code instead.
                    binStock.UIBinLocationCode = string.IsNullOrEmpty(binStock.BinLocationCode) 
                        ? L.WarehouseShort + ": " + binStock.WarehouseCode : binStock.BinLocationCode;
                    // A UoM already set on the row is kept; otherwise the item's inventory UoM
                    // name is used.
                    if (string.IsNullOrEmpty(binStock.UIUoM))
                    {
                        binStock.UIUoM = binStock.Item.InventoryUoMName;
                    }

                    // A multiplier of zero would show every quantity as zero, so it is treated as
                    // 1.
                    if (binStock.QuantityMultiplier == 0)
                        binStock.QuantityMultiplier = 1;

                    binStock.UIOnHandQuantity = (binStock.OnHandQuantity * binStock.QuantityMultiplier).ToString(ScreenEvents.QuantityFormat) 
                        + " " + binStock.UIUoM;
                }
            }

            DataRepeater.DataSource = binStocks;

            // Quantities in different units cannot be added, so the total is shown only when the
            // UoM check passes.
            if (IsUoMTheSameForAllItems(binStocks))
            {
                ShowAndSetTotalQuantity(binStocks);
            }
            else
            {
                TextTotalQuantity.Visible = false;
            }
        }

        /// <summary>
        /// Adds the raw OnHandQuantity of each row without the multiplier, and labels the sum with
        /// the first row's UoM. Example: 2 and 3.5 in "kg" give "5.5 kg".
        /// </summary>
        private void ShowAndSetTotalQuantity(List<BinLocationStock> locationStocks)
        {
            TextTotalQuantity.Visible = true;
            if (locationStocks != null && locationStocks.Count > 0)
            {
                decimal totalQuantity = 0;
                foreach (BinLocationStock item in locationStocks)
                {
                    totalQuantity += item.OnHandQuantity;
                }

                TextTotalQuantity.Value = totalQuantity + " " + locationStocks[0].UoM;
            }
            else
            {
                TextTotalQuantity.Value = string.Empty;
            }
        }

        /// <summary>
        /// Returns false for a null or empty list, and also as soon as a row's UoM differs from the
        /// previous row's. Example: "pcs", "pcs", "box" returns false on the third row. On success
        /// it also sets the total label's UoM to the shared value.
        /// </summary>
        private bool IsUoMTheSameForAllItems(List<BinLocationStock> locationStocks)
        {
            if (locationStocks == null || locationStocks.Count == 0)
                return false;

            string currentItemUom = null;
            foreach (BinLocationStock item in locationStocks)
            {
                // currentItemUom is null only before the first row, so the first row is never
                // compared.
                if (currentItemUom != null && currentItemUom != item.UoM)
                {
                    return false;
                }

                currentItemUom = item.UoM;
            }

            TextTotalQuantity.UoM = currentItemUom;
            return true;
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // OK always means reload here, and it passes true to the handler.
            ScreenEvents.OnReload_Pressed(true);
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        protected void ButtonPrint_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPrint_Pressed();
        }

        private void ButtonSerialBatchDetails_Click(object sender, EventArgs e)
        {
            // With no rows bound, the handler receives a null stock and can react to having
            // nothing selected.
            if (DataRepeater.DataSource == null || DataRepeater.DataSource.Count == 0)
            {
                ScreenEvents.OnBatchSerial_Pressed(null, IsBatchSelectionEnabled);
                return;
            }
            // FocusedItem is null if no row has focus; the as-cast also gives null for anything
            // that is not a BinLocationStock.
            ScreenEvents.OnBatchSerial_Pressed(DataRepeater.FocusedItem as BinLocationStock, IsBatchSelectionEnabled);
        }

        public void HideSerBatButton()
        {
            ButtonSerialBatchDetails.Hide();
        }

        public void ShowSerBatButton()
        {
            ButtonSerialBatchDetails.Show();
        }

        /// <summary>
        /// Searches the bound rows in order and focuses the first one that matches all four keys.
        /// If the list is null or nothing matches, focus is left unchanged.
        /// </summary>
        public void TryFocusDataRepeater(string warehouseCode, int binInternalNumber, string itemCode, string uom)
        {
            if (DataRepeater.DataSource == null)
            {
                return;
            }

            for (int i = 0; i < DataRepeater.DataSource.Count; i++)
            {
                BinLocationStock item = DataRepeater.DataSource[i] as BinLocationStock;
                if (item != null && item.WarehouseCode == warehouseCode
                    && item.BinInternalNumber == binInternalNumber
                    && item.ItemCode == itemCode
                    && item.UoM == uom)
                {
                    DataRepeater.FocusedIndex = i;
                    return;
                }
            }
        }

        public void SetItemText(string itemText)
        {
            TextItem.Text = itemText;
        }

        public void ClearWHBinLocation()
        {
            TextWHBinLocation.Text = string.Empty;
        }

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void ClearBatch()
        {
            TextBatch.Text = string.Empty;
        }

        public void FocusOnWHBinLocation()
        {
            TextWHBinLocation.Focus();
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnBatch()
        {
            TextBatch.Focus();
        }

        public void SetWHBinLocation(string binLocation)
        {
            TextWHBinLocation.Text = binLocation;
        }

        public string GetSelectedBinLocationCode()
        {
            // Returns null when no row is focused or the focused row is not a BinLocationStock.
            if (DataRepeater.FocusedItem == null || !(DataRepeater.FocusedItem is BinLocationStock))
            {
                return null;
            }
            return (DataRepeater.FocusedItem as BinLocationStock).BinLocationCode;
        }

        public void SetUoMSelectorEnabled(bool enabled)
        {
            if (!enabled)
            {
                // Turning the selector off also clears any UoM already shown, so no value is left
                // that the user can no longer change.
                TextUoM.Text = string.Empty;
            }
            TextUoM.CFLButtonEnabled = enabled;
        }

        public void SetUoMText(string uom)
        {
            TextUoM.Text = uom;
        }

        private void TextWHBinLocation_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnWarehouse_CFL_Click();
        }

        private void TextWHBinLocation_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextWHBinLocation_Validating(TextWHBinLocation.Text);
        }

        private void TextItem_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextItem_CFLClick();
        }

        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The second argument is always false from this field's own validation.
            ScreenEvents.OnTextItem_Validating(TextItem.Text, false);
        }

        private void TextBatch_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextSerialBatch_Validating(TextBatch.Text);
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The handler may receive null if focus moves to no row.
            ScreenEvents.OnFocused_Changed(DataRepeater.FocusedItem as BinLocationStock);
        }

        private void QueryStocksScreen_Paint(object sender, PaintEventArgs e)
        {
            // Paint runs repeatedly, so the flag is cleared after the first focus. The warehouse
            // field therefore gets focus only once, until IsFocusingEnabled is set again.
            if (Enabled && IsFocusingEnabled)
            {
                FocusOnWHBinLocation();
                IsFocusingEnabled = false;
            }
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnUoM_CFL_Click();
        }

        public void SetBatch(string batchNumber)
        {
            TextBatch.Text = batchNumber;
        }
    }
}
