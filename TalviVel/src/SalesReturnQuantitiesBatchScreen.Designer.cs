using VelmeDor;
namespace TalviVel.Screens
{
    partial class SalesReturnQuantitiesBatchScreen
    {
        protected BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextBinLocationOriginal;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextBinLocation.Location = new System.Drawing.Point(3, 49);
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.DataRepeater.Location = new System.Drawing.Point(2, 141);
            this.DataRepeater.Size = new System.Drawing.Size(220, 97);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 142);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 141);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 97);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextQuantity.Location = new System.Drawing.Point(2, 118);
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 118);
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
            this.ButtonAdd.Location = new System.Drawing.Point(157, 118);
            // 
            // TextBatch
            // 
            this.TextBatch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextBatch.Location = new System.Drawing.Point(3, 72);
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
            this.TextUoM.Location = new System.Drawing.Point(3, 95);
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
            // SalesReturnQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SalesReturnShort";
            this.Controls.Add(this.TextBinLocationOriginal);
            this.Name = "SalesReturnQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SalesReturnQuantitiesBatchScreen_Paint);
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
            this.Controls.SetChildIndex(this.TextBinLocationOriginal, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
