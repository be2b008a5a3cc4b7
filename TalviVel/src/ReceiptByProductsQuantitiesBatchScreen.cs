/*
 * Batch-quantity screen for receipts by products that adds a New button beside the batch field and
 * lists bin-location batch stock in the inherited DataRepeater. FillDataRepeater sets each batch's
 * display fields before binding the list. Button presses go to
 * ReceiptByProductsQuantitiesBatchEvents through ScreenEvents. Apart from the new button,
 * InitializeComponent only moves, restyles and reorders inherited controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    /// <summary>
    /// Screen to quantities batch based screens in Screen-Modules aware of BinLocation.
    /// </summary>
    public class ReceiptByProductsQuantitiesBatchScreen : QuantitiesBatchBaseScreen, IQuantitiesBatchBaseScreen
    {
        #region Properties

        public ReceiptByProductsQuantitiesBatchEvents ScreenEvents
        {
            get
            {
                return (ReceiptByProductsQuantitiesBatchEvents)AppLogicEventHandler;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReceiptByProductsQuantitiesBatchScreen()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        public void FillDataRepeater(List<BinLocationStockBatch> selectedBinLocationStocks)
        {
            if (selectedBinLocationStocks != null)
            {
                foreach (BinLocationStockBatch batch in selectedBinLocationStocks)
                {
                    // A batch without a bin code shows its warehouse code behind the
                    // L.WarehouseShort prefix instead.
                    batch.UIBinLocationCode = string.IsNullOrEmpty(batch.BinLocationCode) ? L.WarehouseShort + ": " + batch.WarehouseCode : batch.BinLocationCode;
                    batch.UIBatchNumber = L.Batch + ": " + batch.BatchNumber;
                    // On-hand stock is scaled by QuantityMultiplier before formatting: 4 on hand
                    // with multiplier 12 and UoM "kg" shows "48 kg" in QuantityFormat.
                    batch.UIOnHandQuantity = (batch.OnHandQuantity * batch.QuantityMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + batch.UoM;
                }
            }

            // Assigned after the loop so that bound rows already carry their UI fields. A null
            // list skips the loop and is still assigned as the data source.
            DataRepeater.DataSource = selectedBinLocationStocks;
        }

        #endregion

        #region Event Handlers

        private void ButtonNewBatch_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnButtonNewBatch_Click();
        }


        private void ReceiptByProductsQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }
        #endregion

        /// <summary>
        /// Creates only ButtonNewBatch. Each SetChildIndex call below moves a control to index 0,
        /// the front of the z-order, so ButtonNewBatch, moved last, ends up on top of the controls
        /// it overlaps.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonNewBatch = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.DataRepeater.Location = new System.Drawing.Point(2, 119);
            this.DataRepeater.Size = new System.Drawing.Size(220, 119);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 120);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 119);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 119);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextQuantity.TabIndex = 5;
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.TabIndex = 7;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.TabIndex = 8;
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextTotalQuantity.TabIndex = 9;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonAdd.TabIndex = 6;
            // 
            // TextBatch
            // 
            this.TextBatch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextBatch.LabelWidthPercent = 36;
            this.TextBatch.Size = new System.Drawing.Size(195, 21);
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.ValueElementRejected.Location = new System.Drawing.Point(136, 3);
            this.ValueElementRejected.Size = new System.Drawing.Size(80, 15);
            this.ValueElementRejected.Visible = false;
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonNewBatch
            // 
            this.ButtonNewBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonNewBatch.ForeColor = System.Drawing.Color.White;
            this.ButtonNewBatch.IsAccessible = false;
            this.ButtonNewBatch.Location = new System.Drawing.Point(198, 49);
            this.ButtonNewBatch.Name = "ButtonNewBatch";
            this.ButtonNewBatch.Size = new System.Drawing.Size(39, 21);
            this.ButtonNewBatch.TabIndex = 19;
            this.ButtonNewBatch.TabStop = false;
            this.ButtonNewBatch.Text = "New";
            this.ButtonNewBatch.TranslateText = true;
            this.ButtonNewBatch.Click += new System.EventHandler(this.ButtonNewBatch_Click);
            // 
            // ReceiptByProductsQuantitiesBatchScreen
            // 



            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReceiptByProductsShort";
            this.Controls.Add(this.ButtonNewBatch);
            this.IsFocusingEnabled = false;
            this.Name = "ReceiptByProductsQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptByProductsQuantitiesBatchScreen_Paint);
            this.Controls.SetChildIndex(this.TextUoM, 0);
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
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.Controls.SetChildIndex(this.ButtonNewBatch, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Created and added to Controls in InitializeComponent; its Click goes to
        /// ButtonNewBatch_Click.
        /// </summary>
        private BXButton ButtonNewBatch;
        #region Private Fields
        private IContainer components;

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
