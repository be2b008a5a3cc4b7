namespace TalviVel.Screens
{
    partial class TransferStocksQuantitiesSerialScreen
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
            this.TextToLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextFromLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextTotalQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextSerialNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementToBinLocation = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementSerialNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementFromBinLocation = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonFindStocks = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonDelete = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonDummy = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextToLocation
            // 
            this.TextToLocation.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextToLocation.Caption = "To";
            this.TextToLocation.CFLButtonEnabled = false;
            this.TextToLocation.ForeColor = System.Drawing.Color.Black;
            this.TextToLocation.IsRemoveSeparator = true;
            this.TextToLocation.LabelWidthPercent = 30;
            this.TextToLocation.Location = new System.Drawing.Point(3, 49);
            this.TextToLocation.MaxLength = 32767;
            this.TextToLocation.MultiLine = false;
            this.TextToLocation.Name = "TextToLocation";
            this.TextToLocation.PasswordChar = '\0';
            this.TextToLocation.ReadOnly = false;
            this.TextToLocation.Separator = " * ";
            this.TextToLocation.Size = new System.Drawing.Size(234, 21);
            this.TextToLocation.TabIndex = 2;
            this.TextToLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextToLocation.TranslateCaption = true;
            this.TextToLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextToLocation_TextBoxValidating);
            // 
            // TextFromLocation
            // 
            this.TextFromLocation.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextFromLocation.Caption = "From";
            this.TextFromLocation.CFLButtonEnabled = false;
            this.TextFromLocation.ForeColor = System.Drawing.Color.Black;
            this.TextFromLocation.IsRemoveSeparator = true;
            this.TextFromLocation.LabelWidthPercent = 30;
            this.TextFromLocation.Location = new System.Drawing.Point(3, 26);
            this.TextFromLocation.MaxLength = 32767;
            this.TextFromLocation.MultiLine = false;
            this.TextFromLocation.Name = "TextFromLocation";
            this.TextFromLocation.PasswordChar = '\0';
            this.TextFromLocation.ReadOnly = false;
            this.TextFromLocation.Separator = " * ";
            this.TextFromLocation.Size = new System.Drawing.Size(234, 21);
            this.TextFromLocation.TabIndex = 1;
            this.TextFromLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextFromLocation.TranslateCaption = true;
            this.TextFromLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextFromLocation_TextBoxValidating);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 3);
            this.TextItem.Name = "TextItem";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 0;
            this.TextItem.TabStop = false;
            this.TextItem.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextItem.TranslateCaption = true;
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextTotalQuantity.Caption = "TransferredShort";
            this.TextTotalQuantity.CFLButtonEnabled = false;
            this.TextTotalQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextTotalQuantity.LabelWidthPercent = 25;
            this.TextTotalQuantity.Location = new System.Drawing.Point(158, 244);
            this.TextTotalQuantity.Name = "TextTotalQuantity";
            this.TextTotalQuantity.Size = new System.Drawing.Size(80, 21);
            this.TextTotalQuantity.TabIndex = 8;
            this.TextTotalQuantity.TabStop = false;
            this.TextTotalQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.TextTotalQuantity.TranslateCaption = true;
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 142);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 96);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 142);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.GotFocus += new System.EventHandler(this.DataRepeater_GotFocus);
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextSerialNumber
            // 
            this.TextSerialNumber.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextSerialNumber.Caption = "SerialNumberShort";
            this.TextSerialNumber.CFLButtonEnabled = false;
            this.TextSerialNumber.ForeColor = System.Drawing.Color.Black;
            this.TextSerialNumber.LabelWidthPercent = 30;
            this.TextSerialNumber.Location = new System.Drawing.Point(3, 72);
            this.TextSerialNumber.MaxLength = 32767;
            this.TextSerialNumber.MultiLine = false;
            this.TextSerialNumber.Name = "TextSerialNumber";
            this.TextSerialNumber.PasswordChar = '\0';
            this.TextSerialNumber.ReadOnly = false;
            this.TextSerialNumber.Size = new System.Drawing.Size(234, 21);
            this.TextSerialNumber.TabIndex = 3;
            this.TextSerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextSerialNumber.TranslateCaption = true;
            this.TextSerialNumber.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextSerialNumber_TextBoxValidating);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementToBinLocation);
            this.PanelDataRepeater.Controls.Add(this.ValueElementSerialNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementFromBinLocation);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementToBinLocation
            // 
            this.ValueElementToBinLocation.DataField = "UIToBinLocationCode";
            this.ValueElementToBinLocation.Location = new System.Drawing.Point(3, 37);
            this.ValueElementToBinLocation.Name = "ValueElementToBinLocation";
            this.ValueElementToBinLocation.Size = new System.Drawing.Size(213, 15);
            this.ValueElementToBinLocation.TabIndex = 14;
            this.ValueElementToBinLocation.TabStop = false;
            this.ValueElementToBinLocation.Text = "ToBin";
            this.ValueElementToBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementToBinLocation.UoM = "a";
            // 
            // ValueElementSerialNumber
            // 
            this.ValueElementSerialNumber.DataField = "UISerialNumber";
            this.ValueElementSerialNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementSerialNumber.Name = "ValueElementSerialNumber";
            this.ValueElementSerialNumber.Size = new System.Drawing.Size(213, 15);
            this.ValueElementSerialNumber.TabIndex = 12;
            this.ValueElementSerialNumber.TabStop = false;
            this.ValueElementSerialNumber.Text = "Qty";
            this.ValueElementSerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementSerialNumber.UoM = "a";
            // 
            // ValueElementFromBinLocation
            // 
            this.ValueElementFromBinLocation.DataField = "UIFromBinLocationCode";
            this.ValueElementFromBinLocation.Location = new System.Drawing.Point(3, 20);
            this.ValueElementFromBinLocation.Name = "ValueElementFromBinLocation";
            this.ValueElementFromBinLocation.Size = new System.Drawing.Size(213, 15);
            this.ValueElementFromBinLocation.TabIndex = 13;
            this.ValueElementFromBinLocation.TabStop = false;
            this.ValueElementFromBinLocation.Text = "FromBin";
            this.ValueElementFromBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementFromBinLocation.UoM = "a";
            // 
            // ButtonFindStocks
            // 
            this.ButtonFindStocks.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonFindStocks.ForeColor = System.Drawing.Color.White;
            this.ButtonFindStocks.IsAccessible = false;
            this.ButtonFindStocks.Location = new System.Drawing.Point(2, 240);
            this.ButtonFindStocks.Name = "ButtonFindStocks";
            this.ButtonFindStocks.Size = new System.Drawing.Size(75, 25);
            this.ButtonFindStocks.TabIndex = 6;
            this.ButtonFindStocks.TabStop = false;
            this.ButtonFindStocks.Text = "FindStocks";
            this.ButtonFindStocks.TranslateText = true;
            this.ButtonFindStocks.Click += new System.EventHandler(this.ButtonFindStocks_Click);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonDelete.ForeColor = System.Drawing.Color.White;
            this.ButtonDelete.IsAccessible = false;
            this.ButtonDelete.Location = new System.Drawing.Point(82, 240);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(75, 25);
            this.ButtonDelete.TabIndex = 7;
            this.ButtonDelete.TabStop = false;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.TranslateText = true;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonDummy.IsAccessible = false;
            this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
            this.ButtonDummy.Name = "ButtonDummy";
            this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
            this.ButtonDummy.TabIndex = 7;
            this.ButtonDummy.TranslateText = true;
            this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 36;
            this.TextQuantity.Location = new System.Drawing.Point(3, 72);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(195, 21);
            this.TextQuantity.TabIndex = 4;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
            this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(199, 72);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(39, 21);
            this.ButtonAdd.TabIndex = 5;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // TransferStocksQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "StockTransfer";
            this.Controls.Add(this.ButtonDummy);
            this.Controls.Add(this.ButtonFindStocks);
            this.Controls.Add(this.ButtonDelete);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.TextSerialNumber);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextTotalQuantity);
            this.Controls.Add(this.TextToLocation);
            this.Controls.Add(this.TextFromLocation);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.ButtonAdd);
            this.Name = "TransferStocksQuantitiesSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransferStocksSerialQuantitiesScreen_Paint);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextFromLocation, 0);
            this.Controls.SetChildIndex(this.TextToLocation, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextSerialNumber, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.ButtonFindStocks, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextToLocation;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextFromLocation;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextTotalQuantity;
        protected System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextSerialNumber;
        protected System.Windows.Forms.Panel PanelDataRepeater;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementToBinLocation;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementSerialNumber;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementFromBinLocation;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonFindStocks;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDelete;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDummy;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
    }
}
