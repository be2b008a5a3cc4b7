/*
 * Restyles the serial-number quantities screen inherited from QuantitiesSerialBaseScreen for goods
 * issue. InitializeComponent sets fonts on the base controls and wires the base print button to a
 * stock lookup. The constructor then removes the base print handler, and FillTotalQuantity changes
 * how the quantity line is written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using AppLogicBaseCustomization;
using BXMobileLMSData;
using BXMobileClientFrameworkWM6;
using System.ComponentModel;
using BXMobileClientFrameworkWM6.Controls;

namespace TalviVel.Screens
{
    public class GoodsIssueQuantitiesSerialScreen : QuantitiesSerialBaseScreen, IGoodsIssueQuantitiesSerialScreen
    {
        private IContainer components;

        /// <summary>
        /// The cast throws if AppLogicEventHandler is not a GoodsIssueQuantitiesSerialEvents.
        /// </summary>
        public GoodsIssueQuantitiesSerialEvents ScreenEvents { get { return (GoodsIssueQuantitiesSerialEvents)this.AppLogicEventHandler; } }

        public GoodsIssueQuantitiesSerialScreen()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the base print handler is detached and the
            // relabelled ButtonPrint ("FindStocks") only raises the stock lookup.
            ButtonPrint.Click -= this.OnPrint_Pressed;
        }

        /// <summary>
        /// HasTotalQuantity comes from the base class, and both numbers use the app logic's
        /// QuantityFormat.
        /// </summary>
        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, string uom)
        {
            // With HasTotalQuantity, 3 and 10 in "pcs" give "3 of 10 pcs" (L.Of is localized);
            // without it the result is "3 pcs".
            TextTotalQuantity.Text = selectedBinQuantity.ToString(ScreenEvents.QuantityFormat) + (HasTotalQuantity ? " " + L.Of + " " + totalQuantity.ToString(ScreenEvents.QuantityFormat) : "") + " " + uom;
        }

        #region Control Events

        /// <summary>
        /// ButtonPrint is wired to this handler in InitializeComponent.
        /// </summary>
        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            // The stock lookup is raised with no arguments.
            ScreenEvents.OnFindStocks_Pressed();
        }

        #endregion

        #region Events

        /// <summary>
        /// Wired to Paint in InitializeComponent; passes the event on to the OnPaint overload that
        /// takes a sender and the paint arguments.
        /// </summary>
        private void GoodsIssueQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        #endregion

        #region Dispose / Cleanup

        /// <summary>
        /// The container is disposed only when disposing is true and it is non-null; base disposal
        /// always follows.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Only adjusts controls the base class already created. Layout of the form and of
        /// PanelDataRepeater is suspended during the changes and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            PanelDataRepeater.SuspendLayout();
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
            // GoodsIssueQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "GoodsIssue";
            this.Name = "GoodsIssueQuantitiesSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoodsIssueQuantitiesSerialScreen_Paint);
            PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
