using System;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    public class GoodsIssueQuantitiesBatchScreen : QuantitiesBatchBaseScreen, MelneTor.Screens.IGoodsIssueQuantitiesBatchScreen, MelneTor.Screens.IQuantitiesBatchBaseScreen, MelneTor.Screens.ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows.Forms
        public new MelneTor.Events.GoodsIssueQuantitiesBatchEvents ScreenEvents
        {
            get
            {
                return ((MelneTor.Events.GoodsIssueQuantitiesBatchEvents)AppLogicEventHandler);
            }
        }
        public GoodsIssueQuantitiesBatchScreen()
        {
            InitializeComponent();

            // remove the delegate from page.
            ButtonPrint.Click -= new System.EventHandler(this.OnPrint_Pressed);

        }
        #endregion Windows.Forms

        #region Event Hanlders
        #region Core
        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
        {
            TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + ((HasTotalQuantity) ? " " + VelmeDor.L.Of + " " + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) : "") + " " + uom;
        }
        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnFindStocks_Pressed();
        }

        private void GoodsIssueQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
        #endregion Core

        #endregion Event Hanlders

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support.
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
            // Repeater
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
            // GoodsIssueQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "GoodsIssue";
            this.Name = "GoodsIssueQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoodsIssueQuantitiesBatchScreen_Paint);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
