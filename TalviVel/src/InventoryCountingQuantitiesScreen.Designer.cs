namespace TalviVel.Screens
{
    partial class InventoryCountingQuantitiesScreen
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
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.TextBatchOrSerial = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementBatchOrSerial = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.ButtonDelete = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextCountedStockNo = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(223, 119);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 120);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // TextBatchOrSerial
            // 
            this.TextBatchOrSerial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBatchOrSerial.Caption = "BatchOrSerialShort";
            this.TextBatchOrSerial.CFLButtonEnabled = false;
            this.TextBatchOrSerial.ForeColor = System.Drawing.Color.Black;
            this.TextBatchOrSerial.LabelWidthPercent = 30;
            this.TextBatchOrSerial.Location = new System.Drawing.Point(3, 49);
            this.TextBatchOrSerial.MaxLength = 32767;
            this.TextBatchOrSerial.MultiLine = false;
            this.TextBatchOrSerial.Name = "TextBatchOrSerial";
            this.TextBatchOrSerial.PasswordChar = '\0';
            this.TextBatchOrSerial.ReadOnly = false;
            this.TextBatchOrSerial.Size = new System.Drawing.Size(234, 21);
            this.TextBatchOrSerial.TabIndex = 2;
            this.TextBatchOrSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBatchOrSerial.TranslateCaption = true;
            this.TextBatchOrSerial.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBatchOrSerial_TextBoxValidating);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = true;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 26);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 1;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.GotFocus += new System.EventHandler(this.TextItem_GotFocus);
            this.TextItem.CFLClick += new System.EventHandler(this.TextItem_CFLClick);
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocation.Caption = "BinLocationShort";
            this.TextBinLocation.CFLButtonEnabled = false;
            this.TextBinLocation.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocation.LabelWidthPercent = 30;
            this.TextBinLocation.Location = new System.Drawing.Point(3, 3);
            this.TextBinLocation.Name = "TextBinLocation";
            this.TextBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocation.TabIndex = 0;
            this.TextBinLocation.TabStop = false;
            this.TextBinLocation.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextBinLocation.TranslateCaption = true;
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIQuantity";
            this.ValueElementQuantity.Location = new System.Drawing.Point(125, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new System.Drawing.Size(91, 15);
            this.ValueElementQuantity.TabIndex = 13;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.Text = "Quantity";
            this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantity.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(3, 119);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 120);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBatchOrSerial);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Location = new System.Drawing.Point(4, 120);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementBatchOrSerial
            // 
            this.ValueElementBatchOrSerial.DataField = "UIBatchOrSerial";
            this.ValueElementBatchOrSerial.Location = new System.Drawing.Point(3, 20);
            this.ValueElementBatchOrSerial.Name = "ValueElementBatchOrSerial";
            this.ValueElementBatchOrSerial.Size = new System.Drawing.Size(121, 15);
            this.ValueElementBatchOrSerial.TabIndex = 15;
            this.ValueElementBatchOrSerial.TabStop = false;
            this.ValueElementBatchOrSerial.Text = "BatchOrSerial";
            this.ValueElementBatchOrSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBatchOrSerial.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItemCode";
            this.ValueElementItem.Location = new System.Drawing.Point(3, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(213, 15);
            this.ValueElementItem.TabIndex = 12;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.Text = "ItemCode";
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdate.IsAccessible = false;
            this.ButtonUpdate.Location = new System.Drawing.Point(198, 95);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new System.Drawing.Size(39, 21);
            this.ButtonUpdate.TabIndex = 6;
            this.ButtonUpdate.TabStop = false;
            this.ButtonUpdate.Text = "UpdateShort";
            this.ButtonUpdate.TranslateText = true;
            this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(159, 95);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(39, 21);
            this.ButtonAdd.TabIndex = 5;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 45;
            this.TextQuantity.Location = new System.Drawing.Point(3, 95);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(157, 21);
            this.TextQuantity.TabIndex = 4;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
            this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // TextUoM
            // 
            this.TextUoM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUoM.Caption = "UoM";
            this.TextUoM.CFLButtonEnabled = true;
            this.TextUoM.ForeColor = System.Drawing.Color.Black;
            this.TextUoM.LabelWidthPercent = 30;
            this.TextUoM.Location = new System.Drawing.Point(3, 72);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new System.Drawing.Size(234, 21);
            this.TextUoM.TabIndex = 3;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDelete.ForeColor = System.Drawing.Color.White;
            this.ButtonDelete.IsAccessible = false;
            this.ButtonDelete.Location = new System.Drawing.Point(148, 241);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(90, 25);
            this.ButtonDelete.TabIndex = 8;
            this.ButtonDelete.TabStop = false;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.TranslateText = true;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // TextCountedStockNo
            // 
            this.TextCountedStockNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextCountedStockNo.Caption = "Counted";
            this.TextCountedStockNo.CFLButtonEnabled = false;
            this.TextCountedStockNo.ForeColor = System.Drawing.Color.Black;
            this.TextCountedStockNo.LabelWidthPercent = 30;
            this.TextCountedStockNo.Location = new System.Drawing.Point(3, 118);
            this.TextCountedStockNo.Name = "TextCountedStockNo";
            this.TextCountedStockNo.Size = new System.Drawing.Size(234, 21);
            this.TextCountedStockNo.TabIndex = 7;
            this.TextCountedStockNo.TabStop = false;
            this.TextCountedStockNo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextCountedStockNo.TranslateCaption = true;
            this.TextCountedStockNo.Visible = false;
            // 
            // InventoryCountingQuantitiesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "StockCounting";
            this.Controls.Add(this.ButtonDelete);
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.TextCountedStockNo);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextBatchOrSerial);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextBinLocation);
            this.Name = "InventoryCountingQuantitiesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.InventoryCountingQuantitiesScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextBatchOrSerial, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextCountedStockNo, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextBatchOrSerial;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextBinLocation;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBatchOrSerial;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        protected BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDelete;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextCountedStockNo;
    }
}
