/*
 * A receipt-by-products quantities screen built on QuantitiesNormalBaseScreen. Here it only
 * changes inherited fonts, positions and tab order, and formats bin-location stock rows before
 * binding them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    public class ReceiptByProductsQuantitiesNormalScreen : QuantitiesNormalBaseScreen, IQuantitiesNormalBaseScreen
    {
        private IContainer components;

        #region IQuantitiesNormalScreen Members

        public ReceiptByProductsQuantitiesNormalEvents ScreenEvents
        {
            get { return (ReceiptByProductsQuantitiesNormalEvents)AppLogicEventHandler; }
        }

        #endregion

        #region IQuantitiesNormalScreen Members

        public ReceiptByProductsQuantitiesNormalScreen()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Formats each row in place and then binds it. A null list is bound as it is.
        /// </summary>
        public void FillDataRepeater(List<BinLocationStockNormal> selectedBinLocationStocks)
        {
            if (selectedBinLocationStocks != null)
            {
                foreach (BinLocationStockNormal binLocationStock in selectedBinLocationStocks)
                {
                    // A row with no bin code shows the warehouse instead, as the short warehouse
                    // label, ": " and the warehouse code.
                    binLocationStock.UIBinLocationCode = string.IsNullOrEmpty(binLocationStock.BinLocationCode) ? L.WarehouseShort + ": " + binLocationStock.WarehouseCode : binLocationStock.BinLocationCode;
                    // The on-hand quantity is scaled by the row's multiplier before formatting.
                    // For example, 5 × 12 gives 60 in the handler's QuantityFormat, followed by a
                    // space and the UoM.
                    binLocationStock.UIOnHandQuantity = (binLocationStock.OnHandQuantity * binLocationStock.QuantityMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + binLocationStock.UoM;
                }
            }
            DataRepeater.DataSource = selectedBinLocationStocks;
        }

        #endregion

        private void ReceiptByProductsQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adjusts only controls that already exist, which works because the base constructor
        /// creates them before this constructor body calls this method.
        /// </summary>
        private void InitializeComponent()
        {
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
			this.DataRepeater.Location = new System.Drawing.Point(2, 96);
			this.DataRepeater.Size = new System.Drawing.Size(220, 141);
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
			this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 141);
			// 
			// TextQuantity
			// 
			this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.TextQuantity.TabIndex = 4;
			// 
			// ButtonUpdate
			// 
			this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.ButtonUpdate.TabIndex = 6;
			// 
			// ButtonPrint
			// 
			this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.ButtonPrint.TabIndex = 7;
			// 
			// TextTotalQuantity
			// 
			this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.TextTotalQuantity.TabIndex = 8;
			// 
			// ButtonAdd
			// 
			this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.ButtonAdd.TabIndex = 5;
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
			// TextItem
			// 
			this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// TextUoM
			// 
			this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			// 
			// ReceiptByProductsQuantitiesNormalScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "ReceiptByProductsShort";
			this.IsFocusingEnabled = false;
			this.Name = "ReceiptByProductsQuantitiesNormalScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptByProductsQuantitiesNormalScreen_Paint);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion
    }
}
