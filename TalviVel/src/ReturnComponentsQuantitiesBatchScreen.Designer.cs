namespace TalviVel.Screens
{
    partial class ReturnComponentsQuantitiesBatchScreen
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
            this.ButtonUpdateComp = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAddComp = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonNewBatch = new BXMobileClientFrameworkWM6.Controls.BXButton();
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
            this.ButtonUpdate.Location = new System.Drawing.Point(0, 0);
            this.ButtonUpdate.Size = new System.Drawing.Size(0, 0);
            this.ButtonUpdate.Visible = false;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.Text = "Print";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonAdd.Location = new System.Drawing.Point(0, 0);
            this.ButtonAdd.Size = new System.Drawing.Size(0, 0);
            this.ButtonAdd.Visible = false;
            // 
            // TextBatch
            // 
            this.TextBatch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextBatch.LabelWidthPercent = 36;
            this.TextBatch.Size = new System.Drawing.Size(195, 21);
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
            // ButtonUpdateComp
            // 
            this.ButtonUpdateComp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonUpdateComp.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdateComp.IsAccessible = false;
            this.ButtonUpdateComp.Location = new System.Drawing.Point(197, 95);
            this.ButtonUpdateComp.Name = "ButtonUpdateComp";
            this.ButtonUpdateComp.Size = new System.Drawing.Size(40, 21);
            this.ButtonUpdateComp.TabIndex = 17;
            this.ButtonUpdateComp.TabStop = false;
            this.ButtonUpdateComp.Text = "UpdateShort";
            this.ButtonUpdateComp.TranslateText = true;
            this.ButtonUpdateComp.Click += new System.EventHandler(this.ButtonUpdateComp_Click);
            // 
            // ButtonAddComp
            // 
            this.ButtonAddComp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAddComp.ForeColor = System.Drawing.Color.White;
            this.ButtonAddComp.IsAccessible = false;
            this.ButtonAddComp.Location = new System.Drawing.Point(157, 95);
            this.ButtonAddComp.Name = "ButtonAddComp";
            this.ButtonAddComp.Size = new System.Drawing.Size(40, 21);
            this.ButtonAddComp.TabIndex = 16;
            this.ButtonAddComp.TabStop = false;
            this.ButtonAddComp.Text = "Add";
            this.ButtonAddComp.TranslateText = true;
            this.ButtonAddComp.Click += new System.EventHandler(this.ButtonAddComp_Click);
            // 
            // ButtonNewBatch
            // 
            this.ButtonNewBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonNewBatch.ForeColor = System.Drawing.Color.White;
            this.ButtonNewBatch.IsAccessible = false;
            this.ButtonNewBatch.Location = new System.Drawing.Point(198, 49);
            this.ButtonNewBatch.Name = "ButtonNewBatch";
            this.ButtonNewBatch.Size = new System.Drawing.Size(39, 21);
            this.ButtonNewBatch.TabIndex = 18;
            this.ButtonNewBatch.TabStop = false;
            this.ButtonNewBatch.Text = "New";
            this.ButtonNewBatch.TranslateText = true;
            this.ButtonNewBatch.Click += new System.EventHandler(this.ButtonNewBatch_Click);
            // 
            // ReturnComponentsQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReturnComponentsShort";
            this.Controls.Add(this.ButtonNewBatch);
            this.Controls.Add(this.ButtonUpdateComp);
            this.Controls.Add(this.ButtonAddComp);
            this.IsFocusingEnabled = false;
            this.Name = "ReturnComponentsQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReturnComponentsQuantitiesBatchScreen_Paint);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.ButtonAddComp, 0);
            this.Controls.SetChildIndex(this.ButtonUpdateComp, 0);
            this.Controls.SetChildIndex(this.ButtonNewBatch, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdateComp;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAddComp;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonNewBatch;
    }
}
