namespace TalviVel.Screens
{
    partial class PrintLocationLabelsScreen
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.PanelLocationLabels = new BXMobileClientFrameworkWM6.Controls.BXPanel();
            this.TextInfo = new System.Windows.Forms.TextBox();
            this.TextPrinter = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextLabels = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextBinCodeMask = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.LabelLocationLabels = new BXMobileClientFrameworkWM6.Controls.BXLabel();
            this.PanelLocationLabels.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelLocationLabels
            // 
            this.PanelLocationLabels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.PanelLocationLabels.Controls.Add(this.TextInfo);
            this.PanelLocationLabels.Controls.Add(this.TextPrinter);
            this.PanelLocationLabels.Controls.Add(this.TextLabels);
            this.PanelLocationLabels.Controls.Add(this.TextBinCodeMask);
            this.PanelLocationLabels.Controls.Add(this.LabelLocationLabels);
            this.PanelLocationLabels.IsAccessible = false;
            this.PanelLocationLabels.Location = new System.Drawing.Point(3, 3);
            this.PanelLocationLabels.Name = "PanelLocationLabels";
            this.PanelLocationLabels.Size = new System.Drawing.Size(234, 169);
            this.PanelLocationLabels.Tag = "";
            // 
            // TextInfo
            // 
            this.TextInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.TextInfo.ForeColor = System.Drawing.Color.Black;
            this.TextInfo.Location = new System.Drawing.Point(71, 58);
            this.TextInfo.Multiline = true;
            this.TextInfo.Name = "TextInfo";
            this.TextInfo.ReadOnly = true;
            this.TextInfo.Size = new System.Drawing.Size(160, 51);
            this.TextInfo.TabIndex = 1;
            this.TextInfo.TabStop = false;
            // 
            // TextPrinter
            // 
            this.TextPrinter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextPrinter.Caption = "Printer";
            this.TextPrinter.CFLButtonEnabled = true;
            this.TextPrinter.ForeColor = System.Drawing.Color.Black;
            this.TextPrinter.LabelWidthPercent = 30;
            this.TextPrinter.Location = new System.Drawing.Point(3, 141);
            this.TextPrinter.Name = "TextPrinter";
            this.TextPrinter.Size = new System.Drawing.Size(228, 21);
            this.TextPrinter.TabIndex = 3;
            this.TextPrinter.TabStop = false;
            this.TextPrinter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextPrinter.TranslateCaption = true;
            this.TextPrinter.CFLClick += new System.EventHandler(this.TextPrinter_CFLClick);
            // 
            // TextLabels
            // 
            this.TextLabels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextLabels.Caption = "Labels";
            this.TextLabels.CFLButtonEnabled = false;
            this.TextLabels.ForeColor = System.Drawing.Color.Black;
            this.TextLabels.LabelWidthPercent = 30;
            this.TextLabels.Location = new System.Drawing.Point(3, 115);
            this.TextLabels.MaxLength = 32767;
            this.TextLabels.MultiLine = false;
            this.TextLabels.Name = "TextLabels";
            this.TextLabels.PasswordChar = '\0';
            this.TextLabels.ReadOnly = false;
            this.TextLabels.Size = new System.Drawing.Size(228, 21);
            this.TextLabels.TabIndex = 2;
            this.TextLabels.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextLabels.TranslateCaption = true;
            // 
            // TextBinCodeMask
            // 
            this.TextBinCodeMask.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinCodeMask.Caption = "BinCode";
            this.TextBinCodeMask.CFLButtonEnabled = false;
            this.TextBinCodeMask.ForeColor = System.Drawing.Color.Black;
            this.TextBinCodeMask.LabelWidthPercent = 30;
            this.TextBinCodeMask.Location = new System.Drawing.Point(3, 31);
            this.TextBinCodeMask.MaxLength = 32767;
            this.TextBinCodeMask.MultiLine = false;
            this.TextBinCodeMask.Name = "TextBinCodeMask";
            this.TextBinCodeMask.PasswordChar = '\0';
            this.TextBinCodeMask.ReadOnly = false;
            this.TextBinCodeMask.Size = new System.Drawing.Size(228, 21);
            this.TextBinCodeMask.TabIndex = 0;
            this.TextBinCodeMask.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBinCodeMask.TranslateCaption = true;
            this.TextBinCodeMask.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinCodeMask_TextBoxValidating);
            // 
            // LabelLocationLabels
            // 
            this.LabelLocationLabels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.LabelLocationLabels.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LabelLocationLabels.ForeColor = System.Drawing.Color.Black;
            this.LabelLocationLabels.Location = new System.Drawing.Point(3, 6);
            this.LabelLocationLabels.Name = "LabelLocationLabels";
            this.LabelLocationLabels.Size = new System.Drawing.Size(148, 14);
            this.LabelLocationLabels.Text = "LocationLabels";
            // 
            // PrintLocationLabelsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "PrintLabels";
            this.Controls.Add(this.PanelLocationLabels);
            this.Name = "PrintLocationLabelsScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PrintLocationLabelsScreen_Paint);
            this.Controls.SetChildIndex(this.PanelLocationLabels, 0);
            this.PanelLocationLabels.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXPanel PanelLocationLabels;
        private BXMobileClientFrameworkWM6.Controls.BXLabel LabelLocationLabels;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextBinCodeMask;
        private System.Windows.Forms.TextBox TextInfo;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextPrinter;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextLabels;
    }
}
