namespace TalviVel.Screens
{
    partial class ReceiptFromProductionQuantitiesNormalScreen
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CheckBoxRejected = new BXMobileClientFrameworkWM6.Controls.BXLabelledCheckBox();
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
            this.DataRepeater.Location = new System.Drawing.Point(2, 117);
            this.DataRepeater.Size = new System.Drawing.Size(220, 121);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 118);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 117);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 121);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextQuantity.Location = new System.Drawing.Point(2, 93);
            this.TextQuantity.TabIndex = 4;
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 93);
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
            this.ButtonAdd.Location = new System.Drawing.Point(157, 93);
            this.ButtonAdd.TabIndex = 5;
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.ValueElementBinLocation.Size = new System.Drawing.Size(132, 15);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.ValueElementRejected.Location = new System.Drawing.Point(136, 3);
            this.ValueElementRejected.Size = new System.Drawing.Size(80, 15);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // CheckBoxRejected
            // 
            this.CheckBoxRejected.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRejected.Location = new System.Drawing.Point(73, 72);
            this.CheckBoxRejected.Name = "CheckBoxRejected";
            this.CheckBoxRejected.Text = "Rejected";
            this.CheckBoxRejected.TabIndex = 3;
            this.CheckBoxRejected.CheckStateChanged += new System.EventHandler(this.CheckBoxRejected_CheckStateChanged);
            // 
            // ReceiptFromProductionQuantitiesNormalScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReceiptFromProductionShort";
            this.Controls.Add(this.CheckBoxRejected);
            this.IsFocusingEnabled = false;
            this.Name = "ReceiptFromProductionQuantitiesNormalScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptFromProductionQuantitiesNormalScreen_Paint);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.CheckBoxRejected, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledCheckBox CheckBoxRejected;
        private BXMobileClientFrameworkWM6.Controls.BXLabel LabelRejected;
    }
}
