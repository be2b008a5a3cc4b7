/*
 * Serial-quantity screen for creating deliveries that turns the inherited print button into a
 * find-stocks button. InitializeComponent restyles the inherited controls and wires that button to
 * ButtonFindStocks_Click, and the constructor then unhooks OnPrint_Pressed. User actions and the
 * quantity format go through ScreenEvents, which is the event handler cast to
 * CreateDeliveryQuantitiesSerialEvents.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    public class CreateDeliveryQuantitiesSerialScreen : QuantitiesSerialBaseScreen, ICreateDeliveryQuantitiesSerialScreen
    {
        #region public properties
        public CreateDeliveryQuantitiesSerialEvents ScreenEvents
        {
            get
            {
                // A direct cast, so an AppLogicEventHandler of any other type throws
                // InvalidCastException on first use.
                return (CreateDeliveryQuantitiesSerialEvents)AppLogicEventHandler;
            }
        }
        #endregion

        #region public methods
        public CreateDeliveryQuantitiesSerialScreen()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that a press of the button does not also run
            // OnPrint_Pressed next to the find-stocks handler.
            this.ButtonPrint.Click -= OnPrint_Pressed;
        }
        #endregion

        #region Implementation of QuantitiesSerialBaseScreen


        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, string uom)
        {
            // Example: selected 3, total 10, HasTotalQuantity true and uom "pcs" give "3 <L.Of
            // text> 10 pcs", with both numbers in QuantityFormat. With HasTotalQuantity false it
            // gives "3 pcs" and totalQuantity is ignored.
            this.TextTotalQuantity.Text = selectedBinQuantity.ToString(ScreenEvents.QuantityFormat) + (this.HasTotalQuantity ? " " + L.Of + " " + totalQuantity.ToString(ScreenEvents.QuantityFormat) : "") + " " + uom;
        }


        #endregion

        #region Event Handlers

        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }



        private void CreateDeliveryQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        #endregion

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
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.Text = "FindStocks";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonFindStocks_Click);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextSerial
            // 
            this.TextSerial.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // CreateDeliveryQuantitiesSerialScreen
            // 
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreateDelivery";
            this.Name = "CreateDeliveryQuantitiesSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateDeliveryQuantitiesSerialScreen_Paint);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }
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
