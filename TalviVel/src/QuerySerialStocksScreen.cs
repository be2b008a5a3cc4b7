/*
 * Shows the serial-numbered stock rows for one item at a bin location or warehouse, with their
 * summed quantity. Data arrives through SetDisplayData and FillLocationStocks. User actions go to
 * the screen's QuerySerialStocksEvents handler: the Back option, the OK (Reload) key, the Print
 * button and repeater focus changes. The repeater draws each row from the hidden PanelDataRepeater
 * template.
 */
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    public class QuerySerialStocksScreen : LMSScreenBase, IQuerySerialStocksScreen
    {
        private const int OPTION_BACK = 2;

        private IContainer components = null;
        private BXDataRepeater DataRepeater;
        private Panel PanelDataRepeater;
        private VScrollBar ScrollBarDataRepeater;
        private BXDataRepeaterValueElement ValueElementItemCode;
        private BXLabelledStaticTextBox TextItem;
        private BXLabelledStaticTextBox TextBinLocation;
        private BXLabelledStaticTextBox TextTotalQuantity;
        private BXButton ButtonPrint;

        /// <summary>
        /// An explicit cast: if AppLogicEventHandler holds another type, every forwarded event
        /// throws.
        /// </summary>
        public QuerySerialStocksEvents ScreenEvents => (QuerySerialStocksEvents)AppLogicEventHandler;
        public string SerialNumber { get; private set; }
        public override string OKCaption => L.Reload;

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                OptionItem[] options = null;

                options = new OptionItem[]
                {
                    new OptionItem
                    {
                        Caption = L.Back,
                        ID = OPTION_BACK
                    }
                };
                return options;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the repeater and template fields stay null
        /// until it creates them.
        /// </summary>
        public QuerySerialStocksScreen(string serialNumber)
        {
            InitializeComponent();
            SerialNumber = serialNumber;
            DataRepeater.Visualizer = this.PanelDataRepeater;
            DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }

        /// <summary>
        /// The template's value element binds to UISerialNumber, so each row copies its
        /// SerialNumber into that field before binding.
        /// </summary>
        public void FillLocationStocks(List<BinLocationStockSerial> serialLocationStocks)
        {
            if(serialLocationStocks != null)
            {
                foreach (var stock in serialLocationStocks)
                    stock.UISerialNumber = stock.SerialNumber;
            }

            // A null list is still assigned, which clears the repeater, but the total label keeps
            // its earlier value.
            DataRepeater.DataSource = serialLocationStocks;
            ShowAndSetTotalQuantity(serialLocationStocks);
        }

        public void SetDisplayData(BinLocationStock selectedBinLocationStock)
        {
            // An empty bin code means the stock is held at warehouse level, so the warehouse code
            // is shown instead. A null argument throws here.
            if (string.IsNullOrEmpty(selectedBinLocationStock.BinLocationCode))
            {
                TextBinLocation.Caption = "Warehouse";
                TextBinLocation.Text = selectedBinLocationStock.WarehouseCode;
            }
            else
            {
                TextBinLocation.Caption = "BinLocationShort";
                TextBinLocation.Text = selectedBinLocationStock.BinLocationCode;
            }

            TextItem.Text = selectedBinLocationStock.ItemCode;
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnBack_Pressed();
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed();
        }

        /// <summary>
        /// Returns on null without touching visibility. An empty list shows "0 " with no unit.
        /// </summary>
        private void ShowAndSetTotalQuantity(List<BinLocationStockSerial> serialLocationStocks)
        {
            if (serialLocationStocks == null)
                return;

            TextTotalQuantity.Visible = true;
            decimal totalQuantity = 0;

            // For example, rows of 1, 2 and 0.5 with UoM "EA" on the first row give "3.5 EA". Only
            // the first row's unit is used for the whole sum.
            foreach(var stock in serialLocationStocks)
            {
                totalQuantity += stock.OnHandQuantity;
            }

            string uoM = serialLocationStocks.Count > 0 ? serialLocationStocks[0].UoM : string.Empty;
            TextTotalQuantity.Value = $"{totalQuantity} {uoM}";
        }

        public override void OnOptionClicked(int id)
        {
            // The base handler runs before Back is forwarded. Other option IDs fall through with
            // no screen-level action.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            // The OK key doubles as Reload, matching the OKCaption override.
            base.OnOKClicked();

            ScreenEvents.OnReload_Pressed();
        }

        private void DataRepeater_FocusedChanged(object sender, System.EventArgs e)
        {
            // FocusedItem is cast directly, so the repeater must be bound to
            // BinLocationStockSerial items.
            ScreenEvents.OnFocused_Changed((BinLocationStockSerial)DataRepeater.FocusedItem);
        }

        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPrint_Pressed();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementItemCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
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
            this.PanelDataRepeater.Controls.Add(this.ValueElementItemCode);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 52);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 22);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementItemCode
            // 
            this.ValueElementItemCode.DataField = "UISerialNumber";
            this.ValueElementItemCode.Location = new System.Drawing.Point(3, 3);
            this.ValueElementItemCode.Name = "ValueElementItemCode";
            this.ValueElementItemCode.Size = new System.Drawing.Size(213, 16);
            this.ValueElementItemCode.TabIndex = 12;
            this.ValueElementItemCode.TabStop = false;
            this.ValueElementItemCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItemCode.UoM = "a";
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
            this.TextItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.TextBinLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.TextTotalQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // QuerySerialStocksScreen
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
            this.Name = "QuerySerialStocksScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.QuerySerialStocksScreen_Paint);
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

        /// <summary>
        /// Passes painting to the two-argument OnPaint overload inherited by this screen.
        /// </summary>
        private void QuerySerialStocksScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
