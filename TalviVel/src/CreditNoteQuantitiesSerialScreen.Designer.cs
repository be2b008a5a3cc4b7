namespace TalviVel.Screens
{
    partial class CreditNoteQuantitiesSerialScreen
    {
        private System.ComponentModel.IContainer components = null;

        #region Designer Created

        protected BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextBinLocationOriginal;

        public MelneTor.Events.CreditNoteQuantitiesSerialEvents ScreenEvents
        {
            get
            {
                return (MelneTor.Events.CreditNoteQuantitiesSerialEvents)this.AppLogicEventHandler;
            }
        }

        public void SetLocationOriginal(string locationCode, bool isWarehouseCode)
        {
            this.TextBinLocationOriginal.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText(isWarehouseCode ? "OriginalWarehouseShort" : "OriginalBin"));
            this.TextBinLocationOriginal.Text = locationCode;
        }

        public CreditNoteQuantitiesSerialScreen()
        {
            this.InitializeComponent();
        }


        private void CreditNoteQuantitiesSerialScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBinLocationOriginal = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBinLocationOriginal
            // 
            this.TextBinLocationOriginal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocationOriginal.Caption = "OriginalBin";
            this.TextBinLocationOriginal.CFLButtonEnabled = false;
            this.TextBinLocationOriginal.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocationOriginal.LabelWidthPercent = 30;
            this.TextBinLocationOriginal.Location = new System.Drawing.Point(3, 26);
            this.TextBinLocationOriginal.Name = "TextBinLocationOriginal";
            this.TextBinLocationOriginal.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocationOriginal.TabIndex = 16;
            this.TextBinLocationOriginal.TabStop = false;
            this.TextBinLocationOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextBinLocationOriginal.TranslateCaption = true;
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
            // CreditNoteQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreditNote";
            this.Controls.Add(this.TextBinLocationOriginal);
            this.Name = "CreditNoteQuantitiesSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreditNoteQuantitiesSerialScreen_Paint);
            this.Controls.SetChildIndex(this.TextBinLocationOriginal, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextSerial, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

       
       
    }
}
