namespace TalviVel.Screens
{
    partial class ReturnComponentsQuantitiesSerialScreen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ButtonNewSerial = new BXMobileClientFrameworkWM6.Controls.BXButton();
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
            this.ButtonPrint.Text = "Print";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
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
            // ButtonNewSerial
            // 
            this.ButtonNewSerial.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonNewSerial.ForeColor = System.Drawing.Color.White;
            this.ButtonNewSerial.IsAccessible = false;
            this.ButtonNewSerial.Location = new System.Drawing.Point(198, 49);
            this.ButtonNewSerial.Name = "ButtonNewSerial";
            this.ButtonNewSerial.Size = new System.Drawing.Size(39, 21);
            this.ButtonNewSerial.TabIndex = 16;
            this.ButtonNewSerial.Text = "New";
            this.ButtonNewSerial.TranslateText = true;
            this.ButtonNewSerial.Click += new System.EventHandler(this.ButtonNewSerial_Click);
            // 
            // ReturnComponentsQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReturnComponentsShort";
            this.Controls.Add(this.ButtonNewSerial);
            this.IsFocusingEnabled = false;
            this.Name = "ReturnComponentsQuantitiesSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReturnComponentsQuantitiesSerialScreen_Paint);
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
            this.Controls.SetChildIndex(this.ButtonNewSerial, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonNewSerial;
    }
}
