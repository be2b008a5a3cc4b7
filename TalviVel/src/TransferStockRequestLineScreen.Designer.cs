namespace TalviVel.Screens
{
    partial class TransferStockRequestLineScreen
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
            this.TextRequestNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextBinLocationFrom = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextBinLocationTo = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLineNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextRequestNumber
            // 
            this.TextRequestNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextRequestNumber.Caption = "RequestNumberShort";
            this.TextRequestNumber.CFLButtonEnabled = false;
            this.TextRequestNumber.ForeColor = System.Drawing.Color.Black;
            this.TextRequestNumber.LabelWidthPercent = 30;
            this.TextRequestNumber.Location = new System.Drawing.Point(3, 3);
            this.TextRequestNumber.Name = "TextRequestNumber";
            this.TextRequestNumber.Size = new System.Drawing.Size(234, 21);
            this.TextRequestNumber.TabIndex = 0;
            this.TextRequestNumber.TabStop = false;
            this.TextRequestNumber.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextRequestNumber.TranslateCaption = true;
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = false;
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
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // TextUoM
            // 
            this.TextUoM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUoM.Caption = "UoM";
            this.TextUoM.CFLButtonEnabled = true;
            this.TextUoM.ForeColor = System.Drawing.Color.Black;
            this.TextUoM.LabelWidthPercent = 30;
            this.TextUoM.Location = new System.Drawing.Point(3, 49);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new System.Drawing.Size(234, 21);
            this.TextUoM.TabIndex = 2;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 46;
            this.TextQuantity.Location = new System.Drawing.Point(2, 72);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(155, 21);
            this.TextQuantity.TabIndex = 3;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
            this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(157, 72);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
            this.ButtonAdd.TabIndex = 4;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdate.IsAccessible = false;
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 72);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
            this.ButtonUpdate.TabIndex = 5;
            this.ButtonUpdate.TabStop = false;
            this.ButtonUpdate.Text = "UpdateShort";
            this.ButtonUpdate.TranslateText = true;
            this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // TextBinLocationFrom
            // 
            this.TextBinLocationFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocationFrom.Caption = "FromBinLocationShort";
            this.TextBinLocationFrom.CFLButtonEnabled = false;
            this.TextBinLocationFrom.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocationFrom.IsRemoveSeparator = true;
            this.TextBinLocationFrom.LabelWidthPercent = 30;
            this.TextBinLocationFrom.Location = new System.Drawing.Point(3, 95);
            this.TextBinLocationFrom.MaxLength = 32767;
            this.TextBinLocationFrom.MultiLine = false;
            this.TextBinLocationFrom.Name = "TextBinLocationFrom";
            this.TextBinLocationFrom.PasswordChar = '\0';
            this.TextBinLocationFrom.ReadOnly = false;
            this.TextBinLocationFrom.Separator = " * ";
            this.TextBinLocationFrom.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocationFrom.TabIndex = 6;
            this.TextBinLocationFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBinLocationFrom.TranslateCaption = true;
            this.TextBinLocationFrom.Visible = false;
            this.TextBinLocationFrom.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocationFrom_TextBoxValidating);
            // 
            // TextBinLocationTo
            // 
            this.TextBinLocationTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocationTo.Caption = "ToBinLocationShort";
            this.TextBinLocationTo.CFLButtonEnabled = false;
            this.TextBinLocationTo.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocationTo.IsRemoveSeparator = true;
            this.TextBinLocationTo.LabelWidthPercent = 30;
            this.TextBinLocationTo.Location = new System.Drawing.Point(3, 118);
            this.TextBinLocationTo.MaxLength = 32767;
            this.TextBinLocationTo.MultiLine = false;
            this.TextBinLocationTo.Name = "TextBinLocationTo";
            this.TextBinLocationTo.PasswordChar = '\0';
            this.TextBinLocationTo.ReadOnly = false;
            this.TextBinLocationTo.Separator = " * ";
            this.TextBinLocationTo.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocationTo.TabIndex = 7;
            this.TextBinLocationTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBinLocationTo.TranslateCaption = true;
            this.TextBinLocationTo.Visible = false;
            this.TextBinLocationTo.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocationTo_TextBoxValidating);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 169);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(218, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementLineNumber
            // 
            this.ValueElementLineNumber.DataField = "UILineNumber";
            this.ValueElementLineNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementLineNumber.Name = "ValueElementLineNumber";
            this.ValueElementLineNumber.Size = new System.Drawing.Size(40, 15);
            this.ValueElementLineNumber.TabIndex = 12;
            this.ValueElementLineNumber.TabStop = false;
            this.ValueElementLineNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementLineNumber.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItem";
            this.ValueElementItem.Location = new System.Drawing.Point(45, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(170, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
            this.ValueElementQuantityDetails.Location = new System.Drawing.Point(45, 20);
            this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            this.ValueElementQuantityDetails.Size = new System.Drawing.Size(170, 15);
            this.ValueElementQuantityDetails.TabIndex = 14;
            this.ValueElementQuantityDetails.TabStop = false;
            this.ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantityDetails.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 96);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 169);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TransferStockRequestLineScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "StockTransfer";
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.TextBinLocationTo);
            this.Controls.Add(this.TextBinLocationFrom);
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextRequestNumber);
            this.Name = "TransferStockRequestLineScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransferStockRequestLineScreen_Paint);
            this.Controls.SetChildIndex(this.TextRequestNumber, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.TextBinLocationFrom, 0);
            this.Controls.SetChildIndex(this.TextBinLocationTo, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextRequestNumber;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextBinLocationFrom;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextBinLocationTo;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityDetails;
    }
}
