namespace TalviVel.Screens
{
    partial class InventoryCountingLocationScreen
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.TextWHBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextDocumentNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.ButtonDummy = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextRemarks = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.SuspendLayout();
            // 
            // TextWHBinLocation
            // 
            this.TextWHBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextWHBinLocation.Caption = "WarehouseOrBinLocationShort";
            this.TextWHBinLocation.CFLButtonEnabled = true;
            this.TextWHBinLocation.ForeColor = System.Drawing.Color.Black;
            this.TextWHBinLocation.IsRemoveSeparator = true;
            this.TextWHBinLocation.LabelWidthPercent = 30;
            this.TextWHBinLocation.Location = new System.Drawing.Point(3, 83);
            this.TextWHBinLocation.MaxLength = 32767;
            this.TextWHBinLocation.MultiLine = false;
            this.TextWHBinLocation.Name = "TextWHBinLocation";
            this.TextWHBinLocation.PasswordChar = '\0';
            this.TextWHBinLocation.ReadOnly = false;
            this.TextWHBinLocation.Separator = " * ";
            this.TextWHBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextWHBinLocation.TabIndex = 2;
            this.TextWHBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextWHBinLocation.TranslateCaption = true;
            this.TextWHBinLocation.CFLClick += new System.EventHandler(this.TextWHBinLocation_CFLClick);
            this.TextWHBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWHBinLocation_TextBoxValidating);
            // 
            // TextDocumentNumber
            // 
            this.TextDocumentNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDocumentNumber.Caption = "DocumentNumberShort";
            this.TextDocumentNumber.CFLButtonEnabled = false;
            this.TextDocumentNumber.ForeColor = System.Drawing.Color.Black;
            this.TextDocumentNumber.LabelWidthPercent = 30;
            this.TextDocumentNumber.Location = new System.Drawing.Point(3, 3);
            this.TextDocumentNumber.Name = "TextDocumentNumber";
            this.TextDocumentNumber.Size = new System.Drawing.Size(234, 21);
            this.TextDocumentNumber.TabIndex = 0;
            this.TextDocumentNumber.TabStop = false;
            this.TextDocumentNumber.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextDocumentNumber.TranslateCaption = true;
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDummy.IsAccessible = false;
            this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
            this.ButtonDummy.Name = "ButtonDummy";
            this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
            this.ButtonDummy.TabIndex = 3;
            this.ButtonDummy.TranslateText = true;
            this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
            // 
            // TextRemarks
            // 
            this.TextRemarks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextRemarks.Caption = "Remarks";
            this.TextRemarks.CFLButtonEnabled = false;
            this.TextRemarks.ForeColor = System.Drawing.Color.Black;
            this.TextRemarks.LabelWidthPercent = 30;
            this.TextRemarks.Location = new System.Drawing.Point(3, 28);
            this.TextRemarks.Name = "TextRemarks";
            this.TextRemarks.Size = new System.Drawing.Size(234, 51);
            this.TextRemarks.TabIndex = 4;
            this.TextRemarks.TabStop = false;
            this.TextRemarks.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextRemarks.TranslateCaption = true;
            // 
            // InventoryCountingLocationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "StockCounting";
            this.Controls.Add(this.TextRemarks);
            this.Controls.Add(this.ButtonDummy);
            this.Controls.Add(this.TextWHBinLocation);
            this.Controls.Add(this.TextDocumentNumber);
            this.Name = "InventoryCountingLocationScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.InventoryCountingLocationScreen_Paint);
            this.Controls.SetChildIndex(this.TextDocumentNumber, 0);
            this.Controls.SetChildIndex(this.TextWHBinLocation, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.Controls.SetChildIndex(this.TextRemarks, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextWHBinLocation;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextDocumentNumber;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDummy;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextRemarks;
    }
}
