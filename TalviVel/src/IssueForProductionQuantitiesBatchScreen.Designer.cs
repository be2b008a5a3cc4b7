namespace TalviVel.Screens
{
    partial class IssueForProductionQuantitiesBatchScreen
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
            // IssueForProductionQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "IssueForProductionShort";
            this.Name = "IssueForProductionQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IssueForProductionQuantitiesBatchScreen_Paint);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
