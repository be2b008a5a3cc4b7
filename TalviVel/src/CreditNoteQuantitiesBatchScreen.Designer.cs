namespace TalviVel.Screens
{
    partial class CreditNoteQuantitiesBatchScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.TextBinLocationOriginal = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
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
            this.TextBinLocationOriginal.TabIndex = 18;
            this.TextBinLocationOriginal.TabStop = false;
            this.TextBinLocationOriginal.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextBinLocationOriginal.TranslateCaption = true;
            // 
            // CreditNoteQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreditNote";
            this.Controls.Add(this.TextBinLocationOriginal);
            this.Name = "CreditNoteQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreditNoteQuantitiesBatchScreen_Paint);
            this.Controls.SetChildIndex(this.TextBinLocationOriginal, 0);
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
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextBinLocationOriginal;
    }
}
