namespace TalviVel.Screens
{
	partial class PrintLabelsScreen
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.TextDistNum = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextLabels = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextPrinter = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.SuspendLayout();
            // 
            // TextDistNum
            // 
            this.TextDistNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDistNum.Caption = "BatchOrSerialShort";
            this.TextDistNum.CFLButtonEnabled = false;
            this.TextDistNum.ForeColor = System.Drawing.Color.Black;
            this.TextDistNum.LabelWidthPercent = 30;
            this.TextDistNum.Location = new System.Drawing.Point(3, 41);
            this.TextDistNum.Name = "TextDistNum";
            this.TextDistNum.Size = new System.Drawing.Size(234, 21);
            this.TextDistNum.TabIndex = 1;
            this.TextDistNum.TabStop = false;
            this.TextDistNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextDistNum.TranslateCaption = true;
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 30;
            this.TextQuantity.Location = new System.Drawing.Point(3, 64);
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.Size = new System.Drawing.Size(234, 21);
            this.TextQuantity.TabIndex = 3;
            this.TextQuantity.TabStop = false;
            this.TextQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextQuantity.TranslateCaption = true;
            // 
            // TextUoM
            // 
            this.TextUoM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUoM.Caption = "UoM";
            this.TextUoM.CFLButtonEnabled = true;
            this.TextUoM.ForeColor = System.Drawing.Color.Black;
            this.TextUoM.LabelWidthPercent = 30;
            this.TextUoM.Location = new System.Drawing.Point(3, 87);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new System.Drawing.Size(234, 21);
            this.TextUoM.TabIndex = 4;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
            // 
            // TextLabels
            // 
            this.TextLabels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextLabels.Caption = "Labels";
            this.TextLabels.CFLButtonEnabled = false;
            this.TextLabels.ForeColor = System.Drawing.Color.Black;
            this.TextLabels.LabelWidthPercent = 30;
            this.TextLabels.Location = new System.Drawing.Point(3, 133);
            this.TextLabels.MaxLength = 32767;
            this.TextLabels.MultiLine = false;
            this.TextLabels.Name = "TextLabels";
            this.TextLabels.PasswordChar = '\0';
            this.TextLabels.ReadOnly = false;
            this.TextLabels.Size = new System.Drawing.Size(234, 21);
            this.TextLabels.TabIndex = 5;
            this.TextLabels.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextLabels.TranslateCaption = true;
            // 
            // TextPrinter
            // 
            this.TextPrinter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextPrinter.Caption = "Printer";
            this.TextPrinter.CFLButtonEnabled = true;
            this.TextPrinter.ForeColor = System.Drawing.Color.Black;
            this.TextPrinter.LabelWidthPercent = 30;
            this.TextPrinter.Location = new System.Drawing.Point(3, 156);
            this.TextPrinter.Name = "TextPrinter";
            this.TextPrinter.Size = new System.Drawing.Size(234, 21);
            this.TextPrinter.TabIndex = 6;
            this.TextPrinter.TabStop = false;
            this.TextPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextPrinter.TranslateCaption = true;
            this.TextPrinter.CFLClick += new System.EventHandler(this.TextPrinter_CFLClick);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "Remarks";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 3);
            this.TextItem.Name = "TextItem";
            this.TextItem.Size = new System.Drawing.Size(234, 36);
            this.TextItem.TabIndex = 5;
            this.TextItem.TabStop = false;
            this.TextItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextItem.TranslateCaption = true;
            // 
            // PrintLabelsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "PrintLabels";
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextLabels);
            this.Controls.Add(this.TextPrinter);
            this.Controls.Add(this.TextDistNum);
            this.Controls.Add(this.TextItem);
            this.Name = "PrintLabelsScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PrintLabelsScreen_Paint);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextDistNum, 0);
            this.Controls.SetChildIndex(this.TextPrinter, 0);
            this.Controls.SetChildIndex(this.TextLabels, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.ResumeLayout(false);

		}

		#endregion
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextDistNum;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextLabels;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextPrinter;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextItem;
	}
}
