/*
 * Adapts the inherited batch-quantities screen for delivery creation. The inherited print button
 * becomes a find-stocks button: the constructor takes the print handler off it, and its clicks go
 * to the delivery events. The quantity line shows the selected bin quantity, and the total only
 * when HasTotalQuantity is set, both scaled by the multiplier. All application calls go through
 * ScreenEvents, which casts the shared AppLogicEventHandler to the delivery event type.
 */
using System;
using System.Windows.Forms;
using VelmeDor;
using MelneTor.Events;
using BXMobileClientFrameworkWM6.Utilities; 

namespace TalviVel.Screens
{
    public class CreateDeliveryQuantitiesBatchScreen : QuantitiesBatchBaseScreen,
        MelneTor.Screens.ICreateDeliveryQuantitiesBatchScreen
    {
        private System.ComponentModel.IContainer components;

        public new MelneTor.Events.CreateDeliveryQuantitiesBatchEvents ScreenEvents
        {
            get
            {
                // A handler of another event type throws InvalidCastException here. A null handler
                // comes back as null.
                return (MelneTor.Events.CreateDeliveryQuantitiesBatchEvents)AppLogicEventHandler;
            }
        }

        public CreateDeliveryQuantitiesBatchScreen():
            base()
        {
            InitializeComponent();
            // InitializeComponent has already added ButtonFindStocks_Click, so after this line a
            // click raises only the find-stocks event. Removing a handler that is not attached
            // does nothing.
            this.ButtonPrint.Click -= this.OnPrint_Pressed;
        }

        /// <summary>
        /// Fills the Total Quantity and Selected Qty
        /// </summary>
        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
        {
            // For example, a selected quantity of 2, a total of 5, a multiplier of 12 and uom
            // "pcs" give 24, then L.Of, then 60, then pcs. The middle part is left out when
            // HasTotalQuantity is false.
            this.TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + 
                (HasTotalQuantity ? " " + L.Of + " " + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) : "") + " " + uom;
        }

        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }

        private void CreateDeliveryQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            // Passes the event to the inherited two-argument OnPaint, which does the screen's
            // drawing.
            OnPaint(sender, e);
        }

        #region Component Designer generated code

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
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.Text = "FindStocks";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonFindStocks_Click);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextBatch
            // 
            this.TextBatch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);

            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);

            // 
            // CreateDeliveryQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreateDelivery";
            this.Name = "CreateDeliveryQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateDeliveryQuantitiesBatchScreen_Paint);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
