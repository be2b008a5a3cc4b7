namespace TalviVel.Screens
{
    using BXMobileClientFrameworkWM6;
    using BXMobileClientFrameworkWM6.Utilities;

    public partial class PickingLinesPickSerialScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox LabelUoMQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextSerialNumber;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonFindStocks;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextCustomer;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextPickList;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextOpenQty;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextBinLocation;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextRecBin;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDummy;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.LabelUoMQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextSerialNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonFindStocks = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextOpenQty = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextPickList = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextRecBin = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.ButtonDummy = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.SuspendLayout();
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 49);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 2;
            this.TextItem.TabStop = false;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // LabelUoMQuantity
            // 
            this.LabelUoMQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.LabelUoMQuantity.Caption = "";
            this.LabelUoMQuantity.CFLButtonEnabled = false;
            this.LabelUoMQuantity.ForeColor = System.Drawing.Color.Black;
            this.LabelUoMQuantity.LabelWidthPercent = 0;
            this.LabelUoMQuantity.Location = new System.Drawing.Point(153, 164);
            this.LabelUoMQuantity.Name = "LabelUoMQuantity";
            this.LabelUoMQuantity.Size = new System.Drawing.Size(84, 21);
            this.LabelUoMQuantity.TabIndex = 8;
            this.LabelUoMQuantity.TabStop = false;
            this.LabelUoMQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelUoMQuantity.TranslateCaption = true;
            this.LabelUoMQuantity.UoM = "";
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 47;
            this.TextQuantity.Location = new System.Drawing.Point(3, 164);
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.Size = new System.Drawing.Size(150, 21);
            this.TextQuantity.TabIndex = 7;
            this.TextQuantity.TabStop = false;
            this.TextQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.UoM = "";
            // 
            // TextSerialNumber
            // 
            this.TextSerialNumber.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextSerialNumber.Caption = "SerialNumberShort";
            this.TextSerialNumber.CFLButtonEnabled = false;
            this.TextSerialNumber.ForeColor = System.Drawing.Color.Black;
            this.TextSerialNumber.LabelWidthPercent = 30;
            this.TextSerialNumber.Location = new System.Drawing.Point(3, 141);
            this.TextSerialNumber.MaxLength = 32767;
            this.TextSerialNumber.MultiLine = false;
            this.TextSerialNumber.Name = "TextSerialNumber";
            this.TextSerialNumber.PasswordChar = '\0';
            this.TextSerialNumber.ReadOnly = false;
            this.TextSerialNumber.Size = new System.Drawing.Size(234, 21);
            this.TextSerialNumber.TabIndex = 6;
            this.TextSerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextSerialNumber.TranslateCaption = true;
            this.TextSerialNumber.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextSerialNumber_TextBoxValidating);
            // 
            // ButtonFindStocks
            // 
            this.ButtonFindStocks.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonFindStocks.ForeColor = System.Drawing.Color.White;
            this.ButtonFindStocks.IsAccessible = false;
            this.ButtonFindStocks.Location = new System.Drawing.Point(2, 240);
            this.ButtonFindStocks.Name = "ButtonFindStocks";
            this.ButtonFindStocks.Size = new System.Drawing.Size(90, 25);
            this.ButtonFindStocks.TabIndex = 9;
            this.ButtonFindStocks.TabStop = false;
            this.ButtonFindStocks.Text = "FindStocks";
            this.ButtonFindStocks.TranslateText = true;
            this.ButtonFindStocks.Click += new System.EventHandler(this.ButtonFindStocks_Click);
            // 
            // TextCustomer
            // 
            this.TextCustomer.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextCustomer.Caption = "Customer";
            this.TextCustomer.CFLButtonEnabled = false;
            this.TextCustomer.ForeColor = System.Drawing.Color.Black;
            this.TextCustomer.LabelWidthPercent = 30;
            this.TextCustomer.Location = new System.Drawing.Point(3, 26);
            this.TextCustomer.Name = "TextCustomer";
            this.TextCustomer.Size = new System.Drawing.Size(234, 21);
            this.TextCustomer.TabIndex = 1;
            this.TextCustomer.TabStop = false;
            this.TextCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextCustomer.TranslateCaption = true;
            // 
            // TextOpenQty
            // 
            this.TextOpenQty.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextOpenQty.Caption = "OpenQuantityShort";
            this.TextOpenQty.CFLButtonEnabled = false;
            this.TextOpenQty.ForeColor = System.Drawing.Color.Black;
            this.TextOpenQty.LabelWidthPercent = 30;
            this.TextOpenQty.Location = new System.Drawing.Point(3, 72);
            this.TextOpenQty.Name = "TextOpenQty";
            this.TextOpenQty.Size = new System.Drawing.Size(234, 21);
            this.TextOpenQty.TabIndex = 3;
            this.TextOpenQty.TabStop = false;
            this.TextOpenQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextOpenQty.TranslateCaption = true;
            this.TextOpenQty.UoM = "";
            // 
            // TextPickList
            // 
            this.TextPickList.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextPickList.Caption = "PickList";
            this.TextPickList.CFLButtonEnabled = false;
            this.TextPickList.ForeColor = System.Drawing.Color.Black;
            this.TextPickList.LabelWidthPercent = 30;
            this.TextPickList.Location = new System.Drawing.Point(3, 3);
            this.TextPickList.Name = "TextPickList";
            this.TextPickList.Size = new System.Drawing.Size(234, 21);
            this.TextPickList.TabIndex = 0;
            this.TextPickList.TabStop = false;
            this.TextPickList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextPickList.TranslateCaption = true;
            // 
            // TextRecBin
            // 
            this.TextRecBin.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextRecBin.Caption = "RecommendedBinShort";
            this.TextRecBin.CFLButtonEnabled = false;
            this.TextRecBin.ForeColor = System.Drawing.Color.Black;
            this.TextRecBin.LabelWidthPercent = 30;
            this.TextRecBin.Location = new System.Drawing.Point(3, 95);
            this.TextRecBin.Name = "TextRecBin";
            this.TextRecBin.Size = new System.Drawing.Size(234, 21);
            this.TextRecBin.TabIndex = 4;
            this.TextRecBin.TabStop = false;
            this.TextRecBin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextRecBin.TranslateCaption = true;
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextBinLocation.Caption = "BinLocationShort";
            this.TextBinLocation.CFLButtonEnabled = false;
            this.TextBinLocation.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocation.IsRemoveSeparator = true;
            this.TextBinLocation.LabelWidthPercent = 30;
            this.TextBinLocation.Location = new System.Drawing.Point(3, 118);
            this.TextBinLocation.MaxLength = 32767;
            this.TextBinLocation.MultiLine = false;
            this.TextBinLocation.Name = "TextBinLocation";
            this.TextBinLocation.PasswordChar = '\0';
            this.TextBinLocation.ReadOnly = false;
            this.TextBinLocation.Separator = " * ";
            this.TextBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocation.TabIndex = 5;
            this.TextBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBinLocation.TranslateCaption = true;
            this.TextBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocation_TextBoxValidating);
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonDummy.IsAccessible = false;
            this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
            this.ButtonDummy.Name = "ButtonDummy";
            this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
            this.ButtonDummy.TabIndex = 10;
            this.ButtonDummy.TranslateText = true;
            this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
            // 
            // PickingLinesPickSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Picking";
            this.Controls.Add(this.LabelUoMQuantity);
            this.Controls.Add(this.TextRecBin);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextBinLocation);
            this.Controls.Add(this.TextSerialNumber);
            this.Controls.Add(this.TextOpenQty);
            this.Controls.Add(this.ButtonDummy);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextCustomer);
            this.Controls.Add(this.TextPickList);
            this.Controls.Add(this.ButtonFindStocks);
            this.Name = "PickingLinesPickSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PickingLinesSerialScreen_Paint);
            this.Controls.SetChildIndex(this.ButtonFindStocks, 0);
            this.Controls.SetChildIndex(this.TextPickList, 0);
            this.Controls.SetChildIndex(this.TextCustomer, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.Controls.SetChildIndex(this.TextOpenQty, 0);
            this.Controls.SetChildIndex(this.TextSerialNumber, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.TextRecBin, 0);
            this.Controls.SetChildIndex(this.LabelUoMQuantity, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
