using System;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    public class IssueForProductionQuantitiesSerialScreen : QuantitiesSerialBaseScreen,
                                                            MelneTor.Screens.IIssueForProductionQuantitiesSerialScreen
    {
        private System.ComponentModel.IContainer components;

        public MelneTor.Events.IssueForProductionQuantitiesSerialEvents ScreenEvents
        {
            // Casts the handler held by the base screen, so reading this throws
            // InvalidCastException if that handler is of another type.
            get { return (MelneTor.Events.IssueForProductionQuantitiesSerialEvents)this.AppLogicEventHandler; }
        }

        /// <summary>
        /// Keeps its own copy of the caption and also passes it to the base, so the getter returns
        /// what was last set here.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return this.myOKCaption;
            }

            set
            {
                base.OKCaption = this.myOKCaption = value;
            }
        }

        public IssueForProductionQuantitiesSerialScreen()
        {
            this.InitializeComponent();
            // Sets only the stored field, so the base caption is not updated until the setter is
            // used.
            myOKCaption = VelmeDor.L.OK;

            // The button was rewired in InitializeComponent to find stocks, so removing
            // OnPrint_Pressed keeps a click from also printing.
            this.ButtonPrint.Click -= OnPrint_Pressed;
        }

        protected void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnFindStocks_Pressed();
        }

        private void IssueForProductionQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards the Paint event wired in InitializeComponent to the base screen's
            // two-argument OnPaint.
            this.OnPaint(sender, e);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, and the base is disposed last.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region "Windows Form Designer generated code"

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
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.Text = "FindStocks";
            this.ButtonPrint.Click += this.ButtonFindStocks_Click;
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
            // IssueForProductionQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "IssueForProductionShort";
            this.Name = "IssueForProductionQuantitiesSerialScreen";
            this.Paint += this.IssueForProductionQuantitiesSerialScreen_Paint;
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion "Windows Form Designer generated code"
    }
}
