/*
 * Shows an item's on-hand stock, batch by batch, at one bin location or warehouse, and sends the
 * user's actions on to the application logic. The caller supplies the header with SetDisplayData
 * and the rows with FillLocationStocks. FillLocationStocks writes the display strings onto each
 * entry before binding the list to the repeater, whose value elements read UIBatchNumber and
 * UIOnHandQuantity. OK, Back, Print and focus changes all go to the QueryBatchStocksEvents object
 * that ScreenEvents returns. Selection mode changes only the OK caption, and
 * GetSelectedBatchNumber reads the focused row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using AppLogicBaseCustomization;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// Class that represents Query Batch Stocks Screen.
    /// </summary>
    public class QueryBatchStocksScreen : LMSScreenBase, IQueryBatchStocksScreen
    {
        /// <summary>
        /// The ID given to the only option in Options, which OnOptionClicked matches, so both
        /// places must use this same value.
        /// </summary>
        private const int OPTION_BACK = 2;

        #region Auto-generated code

        private IContainer components;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBatchNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantity;
        private VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextBinLocation;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextTotalQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPrint;
        #endregion

        /// <summary>
        /// Constructor for QueryBatchStocksScreen screen.
        /// </summary>
        public QueryBatchStocksScreen(string batchNumber, bool selectionEnabled)
        {
            InitializeComponent();
            // This has to follow InitializeComponent, which creates the controls; the repeater is
            // given the hidden panel holding the two value elements bound to UIBatchNumber and
            // UIOnHandQuantity.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            BatchNumber = batchNumber;
            IsBatchSelectionEnabled = selectionEnabled;
            // Field initializers run before this body, so myOKCaption stays L.Reload unless
            // selection is enabled here.
            if (IsBatchSelectionEnabled)
            {
                myOKCaption = L.Select;
            }
        }

        /// <summary>
        /// Returns screen events.
        /// </summary>
        public QueryBatchStocksEvents ScreenEvents
        {
            get
            {
                // The "as" cast gives null when the handler is some other type, and every handler
                // below then throws on the call; the screen therefore depends on a
                // QueryBatchStocksEvents handler being attached.
                return AppLogicEventHandler as QueryBatchStocksEvents;
            }
        }

        /// <summary>
        /// Batch number.
        /// </summary>
        public string BatchNumber
        {
            get;
            private set;
        }

        private string myOKCaption = L.Reload;
        /// <summary>
        /// Returns the name of OK button caption.
        /// </summary>
        public override string OKCaption
        {
            get { return myOKCaption; }
        }

        #region Public Members

        /// <summary>
        /// Fills the location stocks and total quantities
        /// </summary>
        /// <param name="batchLocationStocks">List of batch location stocks</param>
        public void FillLocationStocks(List<BinLocationStockBatch> batchLocationStocks)
        {
            // With a null list, formatting is skipped, the repeater gets a null source, and
            // ShowAndSetTotalQuantity returns early, so the total keeps whatever it last showed.
            if (batchLocationStocks != null)
            {
                foreach (BinLocationStockBatch batchBinLocationStock in batchLocationStocks)
                {
                    batchBinLocationStock.UIBatchNumber = batchBinLocationStock.BatchNumber;
                    // For example, an OnHandQuantity of 12.5 with an inventory unit name "kg"
                    // gives "12.5 kg"; each entry needs a non-null Item.
                    batchBinLocationStock.UIOnHandQuantity = batchBinLocationStock.OnHandQuantity + " " + batchBinLocationStock.Item.InventoryUoMName;
                }
            }
            // The display fields are filled before binding, so the repeater reads the formatted
            // values when it binds.
            DataRepeater.DataSource = batchLocationStocks;
            ShowAndSetTotalQuantity(batchLocationStocks);
        }


        /// <summary>
        /// Sets the display data
        /// </summary>
        /// <param name="selectedBinLocationStock">Bin location stock</param>
        public void SetDisplayData(BinLocationStock selectedBinLocationStock)
        {
            // A null or empty bin code means the stock is held at warehouse level, so the
            // warehouse code is shown under a warehouse caption instead.
            if (String.IsNullOrEmpty(selectedBinLocationStock.BinLocationCode))
            {
                TextBinLocation.Caption = "Warehouse";
                TextBinLocation.Text = selectedBinLocationStock.WarehouseCode;
            }
            else
            {
                // This is the same caption string the designer sets, so the bin case looks like
                // the initial layout.
                TextBinLocation.Caption = "BinLocationShort";
                TextBinLocation.Text = selectedBinLocationStock.BinLocationCode;
            }
            TextItem.Text = selectedBinLocationStock.ItemCode;
        }


        /// <summary>
        /// Shows the total quantity, calculate total quantity from bin location stocks
        /// </summary>
        /// <param name="batchLocationStocks">List of bin location stock</param>
        private void ShowAndSetTotalQuantity(List<BinLocationStockBatch> batchLocationStocks)
        {
            if (batchLocationStocks == null)
            {
                return;
            }
            // The total becomes visible even for an empty list, which shows "0 " with no unit.
            TextTotalQuantity.Visible = true;
            Decimal totalQuantity = new Decimal(0);
            foreach (BinLocationStockBatch batchBinLocationStock in batchLocationStocks)
            {
                totalQuantity = totalQuantity + batchBinLocationStock.OnHandQuantity;
            }
            // The unit comes from the first entry's UoM alone, not from Item.InventoryUoMName as
            // in the rows; entries of 5 and 7.5 with a first UoM of "pcs" show "12.5 pcs".
            string uom = batchLocationStocks.Count > 0 ? batchLocationStocks[0].UoM : String.Empty;
            TextTotalQuantity.Value = totalQuantity + " " + uom;
        }

        /// <summary>
        /// Handles the navigation option clicked event.
        /// </summary>
        /// <param name="id">Identifier of the click option.</param>
        public override void OnOptionClicked(int id)
        {
            // The base handler always runs first; IDs other than OPTION_BACK get no handling here.
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        /// <summary>
        /// Handles the OK Button event.
        /// </summary>
        public override void OnOKClicked()
        {
            base.OnOKClicked();
            //consider Reload button for both Select and Stock modes
            ScreenEvents.OnReload_Pressed(true);
            
        }

        /// <summary>
        /// Returns the name of / Options
        /// </summary>
        public override System.Collections.Generic.IEnumerable<OptionItem> Options
        {
            get
            {
                List<OptionItem> options = new List<OptionItem>();
                // A new list is built on every read, holding only Back.
                options.Add(new OptionItem { Caption = L.Back, ID = OPTION_BACK });
                return options;
            }
        }

        ///<summary>
        ///Gets the selected batch number from batch repeater selection
        ///</summary>
        public string GetSelectedBatchNumber()
        {
            // Returns null when nothing is focused or the focused row is not a
            // BinLocationStockBatch.
            if (DataRepeater.FocusedItem != null
                && DataRepeater.FocusedItem is BinLocationStockBatch)
            {
                return (DataRepeater.FocusedItem as BinLocationStockBatch).BatchNumber;
            }
            return null;
        }

        #endregion

        #region Private members
        private void DataRepeater_FocusedChanged(object sender, System.EventArgs e)
        {
            // The direct cast passes null on when nothing is focused, but throws
            // InvalidCastException if the focused item is some other type.
            ScreenEvents.OnFocused_Changed((BinLocationStockBatch)DataRepeater.FocusedItem);
        }

        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPrint_Pressed();
        }

        private void QueryBatchStocksScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards the form's Paint event to the two-argument OnPaint.
            OnPaint(sender, e);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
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
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBatchNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextTotalQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.ButtonPrint = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 51);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 186);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 51);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 186);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBatchNumber);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 52);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 21);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIOnHandQuantity";
            this.ValueElementQuantity.Location = new System.Drawing.Point(151, 3);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new System.Drawing.Size(65, 15);
            this.ValueElementQuantity.TabIndex = 13;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ValueElementBatchNumber
            // 
            this.ValueElementBatchNumber.DataField = "UIBatchNumber";
            this.ValueElementBatchNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementBatchNumber.Name = "ValueElementBatchNumber";
            this.ValueElementBatchNumber.Size = new System.Drawing.Size(147, 15);
            this.ValueElementBatchNumber.TabIndex = 12;
            this.ValueElementBatchNumber.TabStop = false;
            this.ValueElementBatchNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBatchNumber.UoM = "a";
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 3);
            this.TextItem.Name = "TextItem";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 0;
            this.TextItem.TabStop = false;
            this.TextItem.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextItem.TranslateCaption = true;
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocation.Caption = "BinLocationShort";
            this.TextBinLocation.CFLButtonEnabled = false;
            this.TextBinLocation.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocation.LabelWidthPercent = 30;
            this.TextBinLocation.Location = new System.Drawing.Point(3, 26);
            this.TextBinLocation.Name = "TextBinLocation";
            this.TextBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocation.TabIndex = 1;
            this.TextBinLocation.TabStop = false;
            this.TextBinLocation.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextBinLocation.TranslateCaption = true;
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextTotalQuantity.Caption = "TotalQuantity";
            this.TextTotalQuantity.CFLButtonEnabled = false;
            this.TextTotalQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextTotalQuantity.LabelWidthPercent = 58;
            this.TextTotalQuantity.Location = new System.Drawing.Point(93, 244);
            this.TextTotalQuantity.Name = "TextTotalQuantity";
            this.TextTotalQuantity.Size = new System.Drawing.Size(145, 21);
            this.TextTotalQuantity.TabIndex = 3;
            this.TextTotalQuantity.TabStop = false;
            this.TextTotalQuantity.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextTotalQuantity.TranslateCaption = true;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPrint.ForeColor = System.Drawing.Color.White;
            this.ButtonPrint.IsAccessible = false;
            this.ButtonPrint.Location = new System.Drawing.Point(2, 240);
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.Size = new System.Drawing.Size(90, 25);
            this.ButtonPrint.TabIndex = 2;
            this.ButtonPrint.Text = "Print";
            this.ButtonPrint.TranslateText = true;
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // QueryBatchStocksScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "QueryStocks";
            this.Controls.Add(this.ButtonPrint);
            this.Controls.Add(this.TextTotalQuantity);
            this.Controls.Add(this.TextBinLocation);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "QueryBatchStocksScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.QueryBatchStocksScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Enables or disables Batch Selection. By disabling Batch Selection, screen is used as a Stock Screen
        /// otherwise it is in select mode
        /// </summary>
        public bool IsBatchSelectionEnabled
        {
            // The setter is public, but the OK caption is chosen only in the constructor, so
            // changing this later leaves the caption as it was.
            get;
            set;
        }
    }
}
