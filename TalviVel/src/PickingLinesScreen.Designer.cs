namespace TalviVel.Screens
{
    public partial class PickingLinesScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextPickList;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextCustomer;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextBinCode;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBinCode;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityDetails;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBatchNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBaseType;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementStatus;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonClearLine;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDeliver;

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
            this.TextPickList = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextBinCode = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLineNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBinCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBatchNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBaseType = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementStatus = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.ButtonClearLine = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonDeliver = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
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
            this.TextPickList.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextPickList.TranslateCaption = true;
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
            this.TextCustomer.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextCustomer.TranslateCaption = true;
            // 
            // TextBinCode
            // 
            this.TextBinCode.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextBinCode.Caption = "BinCode";
            this.TextBinCode.CFLButtonEnabled = false;
            this.TextBinCode.ForeColor = System.Drawing.Color.Black;
            this.TextBinCode.IsRemoveSeparator = true;
            this.TextBinCode.LabelWidthPercent = 30;
            this.TextBinCode.Location = new System.Drawing.Point(3, 49);
            this.TextBinCode.MaxLength = 32767;
            this.TextBinCode.MultiLine = false;
            this.TextBinCode.Name = "TextBinCode";
            this.TextBinCode.PasswordChar = '\0';
            this.TextBinCode.ReadOnly = false;
            this.TextBinCode.Separator = " * ";
            this.TextBinCode.Size = new System.Drawing.Size(234, 21);
            this.TextBinCode.TabIndex = 2;
            this.TextBinCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBinCode.TranslateCaption = true;
            this.TextBinCode.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinCode_TextBoxValidating);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 30;
            this.TextQuantity.Location = new System.Drawing.Point(3, 72);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(234, 21);
            this.TextQuantity.TabIndex = 3;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.Visible = false;
            this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 72);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 166);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinCode);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBatchNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBaseType);
            this.PanelDataRepeater.Controls.Add(this.ValueElementStatus);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 73);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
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
            this.ValueElementItem.Location = new System.Drawing.Point(44, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(172, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementBinCode
            // 
            this.ValueElementBinCode.DataField = "UIBinCode";
            this.ValueElementBinCode.Location = new System.Drawing.Point(3, 20);
            this.ValueElementBinCode.Name = "ValueElementBinCode";
            this.ValueElementBinCode.Size = new System.Drawing.Size(112, 15);
            this.ValueElementBinCode.TabIndex = 14;
            this.ValueElementBinCode.TabStop = false;
            this.ValueElementBinCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBinCode.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
            this.ValueElementQuantityDetails.Location = new System.Drawing.Point(116, 20);
            this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            this.ValueElementQuantityDetails.Size = new System.Drawing.Size(100, 15);
            this.ValueElementQuantityDetails.TabIndex = 15;
            this.ValueElementQuantityDetails.TabStop = false;
            this.ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantityDetails.UoM = "a";
            // 
            // ValueElementBatchNumber
            // 
            this.ValueElementBatchNumber.DataField = "UIBatchNumber";
            this.ValueElementBatchNumber.Location = new System.Drawing.Point(3, 37);
            this.ValueElementBatchNumber.Name = "ValueElementBatchNumber";
            this.ValueElementBatchNumber.Size = new System.Drawing.Size(112, 15);
            this.ValueElementBatchNumber.TabIndex = 16;
            this.ValueElementBatchNumber.TabStop = false;
            this.ValueElementBatchNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBatchNumber.UoM = "a";
            // 
            // ValueElementBaseType
            // 
            this.ValueElementBaseType.DataField = "UIBaseType";
            this.ValueElementBaseType.Location = new System.Drawing.Point(116, 37);
            this.ValueElementBaseType.Name = "ValueElementBaseType";
            this.ValueElementBaseType.Size = new System.Drawing.Size(40, 15);
            this.ValueElementBaseType.TabIndex = 17;
            this.ValueElementBaseType.TabStop = false;
            this.ValueElementBaseType.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBaseType.UoM = "a";
            // 
            // ValueElementStatus
            // 
            this.ValueElementStatus.DataField = "UIStatusString";
            this.ValueElementStatus.Location = new System.Drawing.Point(157, 37);
            this.ValueElementStatus.Name = "ValueElementStatus";
            this.ValueElementStatus.Size = new System.Drawing.Size(59, 15);
            this.ValueElementStatus.TabIndex = 18;
            this.ValueElementStatus.TabStop = false;
            this.ValueElementStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementStatus.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 72);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 166);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // ButtonClearLine
            // 
            this.ButtonClearLine.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonClearLine.ForeColor = System.Drawing.Color.White;
            this.ButtonClearLine.IsAccessible = false;
            this.ButtonClearLine.Location = new System.Drawing.Point(2, 240);
            this.ButtonClearLine.Name = "ButtonClearLine";
            this.ButtonClearLine.Size = new System.Drawing.Size(90, 25);
            this.ButtonClearLine.TabIndex = 4;
            this.ButtonClearLine.TabStop = false;
            this.ButtonClearLine.Text = "ClearLine";
            this.ButtonClearLine.TranslateText = true;
            this.ButtonClearLine.Click += new System.EventHandler(this.ButtonClearLine_Click);
            // 
            // ButtonDeliver
            // 
            this.ButtonDeliver.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonDeliver.ForeColor = System.Drawing.Color.White;
            this.ButtonDeliver.IsAccessible = false;
            this.ButtonDeliver.Location = new System.Drawing.Point(147, 240);
            this.ButtonDeliver.Name = "ButtonDeliver";
            this.ButtonDeliver.Size = new System.Drawing.Size(90, 25);
            this.ButtonDeliver.TabIndex = 5;
            this.ButtonDeliver.TabStop = false;
            this.ButtonDeliver.Text = "Deliver";
            this.ButtonDeliver.TranslateText = true;
            this.ButtonDeliver.Click += new System.EventHandler(this.ButtonDeliver_Click);
            // 
            // PickingLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Picking";
            this.Controls.Add(this.ButtonDeliver);
            this.Controls.Add(this.ButtonClearLine);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextBinCode);
            this.Controls.Add(this.TextCustomer);
            this.Controls.Add(this.TextPickList);
            this.Name = "PickingLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PickingLinesScreen_Paint);
            this.Controls.SetChildIndex(this.TextPickList, 0);
            this.Controls.SetChildIndex(this.TextCustomer, 0);
            this.Controls.SetChildIndex(this.TextBinCode, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonClearLine, 0);
            this.Controls.SetChildIndex(this.ButtonDeliver, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
