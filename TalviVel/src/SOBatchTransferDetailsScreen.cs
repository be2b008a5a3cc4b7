/*
 * Detail screen that lists the batch stock transfers for one sales order and batch number. The
 * caller fills the header through SetSalesOrderText and SetBatchNumberText and the list through
 * FillDataRepeater. Each BinStockTransferBatch row is drawn with the value elements of the hidden
 * PanelDataRepeater, named by their DataField values. The OK key (captioned Done), the single
 * Cancel option, the Delete button and focus changes are each forwarded to
 * SOBatchTransferDetailsEvents through ScreenEvents. Where a base handler is overridden, the base
 * handler runs first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    public class SOBatchTransferDetailsScreen : LMSScreenBase, ISOBatchTransferDetailsScreen
    {
        #region Constants

        /// <summary>
        /// ID of the only entry in Options; OnOptionClicked matches on it.
        /// </summary>
        private const int OPTION_CANCEL = 1;
    
        #endregion

        #region Properties

        public SOBatchTransferDetailsEvents ScreenEvents
        {
            get
            {
                return (SOBatchTransferDetailsEvents)AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return L.Done;
            }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // Builds a new array on each read. An added option needs its own distinct ID and
                // its own case in OnOptionClicked to do anything.
                return new OptionItem[] { new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL }, 
                };
            }
        }

        #endregion

        #region Constructors
        public SOBatchTransferDetailsScreen()
        {
            InitializeComponent();

            // Hands the hidden panel, whose value elements name the UI fields to show, to the
            // repeater as its Visualizer. The scroll bar is assigned again here although
            // InitializeComponent already set it.
            this.DataRepeater.Visualizer = PanelDataRepeater;
            this.DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }
        #endregion

        #region Public Methods

        public void FillDataRepeater(List<BinStockTransferBatch> batchTransfers)
        {
            this.DataRepeater.DataSource = batchTransfers;
        }

        public void SetBatchNumberText(string batchNumber)
        {
            this.TextBatchNumber.Text = batchNumber;
        }
        public void SetSalesOrderText(int soNumber, string cardName)
        {
            // Example: soNumber 1024 and cardName "X" give "1024 * X"; a null cardName leaves
            // "1024 * ".
            this.TextSalesOrder.Text = soNumber + " * " + cardName;
        }
        #endregion

        #region Event Handlers

        public override void OnOKClicked()
        {
            // Base handling runs before the Done event is raised.
            base.OnOKClicked();
            this.ScreenEvents.OnDone_Click();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            // After base handling, any ID other than OPTION_CANCEL is ignored.
            switch (id)
            {
                case OPTION_CANCEL:
                    this.ScreenEvents.OnCancel_Click();
                    break;
            }
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnDelete_Click();
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // A direct cast, so an item of another type throws InvalidCastException. The result,
            // null or not, is passed to OnFocused_Changed unchecked.
            BinStockTransferBatch batchTransfer = (BinStockTransferBatch)DataRepeater.FocusedItem;
			 ScreenEvents.OnFocused_Changed(batchTransfer);        
        }


        private void SOBatchTransferDetailsScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }
        #endregion

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBatchSerial = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBinCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonDelete = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextSalesOrder = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextBatchNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 

            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 49);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 189);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBatchSerial);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinCode);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 50);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIQuantity";
            this.ValueElementQuantity.Location = new System.Drawing.Point(134, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new System.Drawing.Size(82, 15);
            this.ValueElementQuantity.TabIndex = 15;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ValueElementBatchSerial
            // 
            this.ValueElementBatchSerial.DataField = "UIBatchNumber";
            this.ValueElementBatchSerial.Location = new System.Drawing.Point(3, 20);
            this.ValueElementBatchSerial.Name = "ValueElementBatchSerial";
            this.ValueElementBatchSerial.Size = new System.Drawing.Size(130, 15);
            this.ValueElementBatchSerial.TabIndex = 14;
            this.ValueElementBatchSerial.TabStop = false;
            this.ValueElementBatchSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBatchSerial.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItemCode";
            this.ValueElementItem.Location = new System.Drawing.Point(114, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(102, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementBinCode
            // 
            this.ValueElementBinCode.DataField = "UIFromBinLocationCode";
            this.ValueElementBinCode.Location = new System.Drawing.Point(3, 3);
            this.ValueElementBinCode.Name = "ValueElementBinCode";
            this.ValueElementBinCode.Size = new System.Drawing.Size(110, 15);
            this.ValueElementBinCode.TabIndex = 12;
            this.ValueElementBinCode.TabStop = false;
            this.ValueElementBinCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBinCode.UoM = "a";
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDelete.ForeColor = System.Drawing.Color.White;
            this.ButtonDelete.IsAccessible = false;
            this.ButtonDelete.Location = new System.Drawing.Point(2, 240);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(90, 25);
            this.ButtonDelete.TabIndex = 2;
            this.ButtonDelete.TabStop = false;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.TranslateText = true;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 49);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 189);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextSalesOrder
            // 
            this.TextSalesOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextSalesOrder.Caption = "SalesOrder";
            this.TextSalesOrder.CFLButtonEnabled = false;
            this.TextSalesOrder.ForeColor = System.Drawing.Color.Black;
            this.TextSalesOrder.LabelWidthPercent = 30;
            this.TextSalesOrder.Location = new System.Drawing.Point(3, 3);
            this.TextSalesOrder.Name = "TextSalesOrder";
            this.TextSalesOrder.Size = new System.Drawing.Size(234, 21);
            this.TextSalesOrder.TabIndex = 0;
            this.TextSalesOrder.TranslateCaption = true;
            // 
            // TextBatchNumber
            // 
            this.TextBatchNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBatchNumber.Caption = "BatchNumberShort";
            this.TextBatchNumber.CFLButtonEnabled = false;
            this.TextBatchNumber.ForeColor = System.Drawing.Color.Black;
            this.TextBatchNumber.LabelWidthPercent = 30;
            this.TextBatchNumber.Location = new System.Drawing.Point(3, 26);
            this.TextBatchNumber.Name = "TextBatchNumber";
            this.TextBatchNumber.Size = new System.Drawing.Size(234, 21);
            this.TextBatchNumber.TabIndex = 1;
            this.TextBatchNumber.TranslateCaption = true;
            // 
            // SOBatchTransferDetailsScreen
            // 

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "BatchDetailsShort";
            this.Controls.Add(this.TextSalesOrder);
            this.Controls.Add(this.TextBatchNumber);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonDelete);
            this.Controls.Add(this.DataRepeater);
            this.Name = "SOBatchTransferDetailsScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SOBatchTransferDetailsScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextBatchNumber, 0);
            this.Controls.SetChildIndex(this.TextSalesOrder, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Private Fields
        private IContainer components;
        private BXDataRepeater DataRepeater;
        private BXButton ButtonDelete;
        /// <summary>
        /// Kept invisible; it only serves the repeater as its Visualizer.
        /// </summary>
        private Panel PanelDataRepeater;
        private BXDataRepeaterValueElement ValueElementBinCode;
        private BXDataRepeaterValueElement ValueElementBatchSerial;
        private BXDataRepeaterValueElement ValueElementItem;
        private VScrollBar ScrollBarDataRepeater;
        private BXDataRepeaterValueElement ValueElementQuantity;
        private BXLabelledStaticTextBox TextBatchNumber;
        private BXLabelledStaticTextBox TextSalesOrder;

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
