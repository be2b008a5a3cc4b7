namespace TalviVel.Screens
{
    partial class GoodsReceiptPOScreen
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ButtonPost = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementRemarks = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementRecv = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocDueDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementSupplier = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextDueDate = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextSupplier = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextDocumentNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPost
            // 
            this.ButtonPost.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonPost.ForeColor = System.Drawing.Color.White;
            this.ButtonPost.IsAccessible = false;
            this.ButtonPost.Location = new System.Drawing.Point(147, 240);
            this.ButtonPost.Name = "ButtonPost";
            this.ButtonPost.Size = new System.Drawing.Size(90, 25);
            this.ButtonPost.TabIndex = 6;
            this.ButtonPost.TabStop = false;
            this.ButtonPost.Text = "Post";
            this.ButtonPost.TranslateText = true;
            this.ButtonPost.Click += new System.EventHandler(this.ButtonPost_Click);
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
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
            this.PanelDataRepeater.Controls.Add(this.ValueElementRecv);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementSupplier);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementRemarks
            // 
            this.ValueElementRemarks.DataField = "UIRemarks";
            this.ValueElementRemarks.Location = new System.Drawing.Point(3, 37);
            this.ValueElementRemarks.Name = "ValueElementRemarks";
            this.ValueElementRemarks.Size = new System.Drawing.Size(213, 15);
            this.ValueElementRemarks.TabIndex = 16;
            this.ValueElementRemarks.TabStop = false;
            this.ValueElementRemarks.Text = "DocDueDate";
            this.ValueElementRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementRemarks.UoM = "a";
            // 
            // ValueElementRecv
            // 
            this.ValueElementRecv.DataField = "UIReceived";
            this.ValueElementRecv.Location = new System.Drawing.Point(116, 20);
            this.ValueElementRecv.Name = "ValueElementRecv";
            this.ValueElementRecv.Size = new System.Drawing.Size(100, 15);
            this.ValueElementRecv.TabIndex = 15;
            this.ValueElementRecv.TabStop = false;
            this.ValueElementRecv.Text = "bxDataRepeaterValueElement1";
            this.ValueElementRecv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementRecv.UoM = "a";
            // 
            // ValueElementDocDueDate
            // 
            this.ValueElementDocDueDate.DataField = "UIDocDueDate";
            this.ValueElementDocDueDate.Location = new System.Drawing.Point(3, 20);
            this.ValueElementDocDueDate.Name = "ValueElementDocDueDate";
            this.ValueElementDocDueDate.Size = new System.Drawing.Size(112, 15);
            this.ValueElementDocDueDate.TabIndex = 14;
            this.ValueElementDocDueDate.TabStop = false;
            this.ValueElementDocDueDate.Text = "DocDueDate";
            this.ValueElementDocDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocDueDate.UoM = "a";
            // 
            // ValueElementSupplier
            // 
            this.ValueElementSupplier.DataField = "UICardCode";
            this.ValueElementSupplier.Location = new System.Drawing.Point(107, 3);
            this.ValueElementSupplier.Name = "ValueElementSupplier";
            this.ValueElementSupplier.Size = new System.Drawing.Size(109, 15);
            this.ValueElementSupplier.TabIndex = 13;
            this.ValueElementSupplier.TabStop = false;
            this.ValueElementSupplier.Text = "Supplier";
            this.ValueElementSupplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementSupplier.UoM = "a";
            // 
            // ValueElementDocNumber
            // 
            this.ValueElementDocNumber.DataField = "UIDocNum";
            this.ValueElementDocNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementDocNumber.Name = "ValueElementDocNumber";
            this.ValueElementDocNumber.Size = new System.Drawing.Size(103, 15);
            this.ValueElementDocNumber.TabIndex = 12;
            this.ValueElementDocNumber.TabStop = false;
            this.ValueElementDocNumber.Text = "DocNumber";
            this.ValueElementDocNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocNumber.UoM = "a";
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonReload.ForeColor = System.Drawing.Color.White;
            this.ButtonReload.IsAccessible = false;
            this.ButtonReload.Location = new System.Drawing.Point(2, 240);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new System.Drawing.Size(90, 25);
            this.ButtonReload.TabIndex = 5;
            this.ButtonReload.TabStop = false;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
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
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = true;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 72);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 3;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.CFLClick += new System.EventHandler(this.TextItem_CFLClick);
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // TextDueDate
            // 
            this.TextDueDate.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextDueDate.Caption = "DueDate";
            this.TextDueDate.CFLButtonEnabled = false;
            this.TextDueDate.ForeColor = System.Drawing.Color.Black;
            this.TextDueDate.LabelWidthPercent = 30;
            this.TextDueDate.Location = new System.Drawing.Point(3, 49);
            this.TextDueDate.MaxLength = 32767;
            this.TextDueDate.MultiLine = false;
            this.TextDueDate.Name = "TextDueDate";
            this.TextDueDate.PasswordChar = '\0';
            this.TextDueDate.ReadOnly = false;
            this.TextDueDate.Size = new System.Drawing.Size(234, 21);
            this.TextDueDate.TabIndex = 2;
            this.TextDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDueDate.TranslateCaption = true;
            this.TextDueDate.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDueDate_TextBoxValidating);
            // 
            // TextSupplier
            // 
            this.TextSupplier.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextSupplier.Caption = "Supplier";
            this.TextSupplier.CFLButtonEnabled = true;
            this.TextSupplier.ForeColor = System.Drawing.Color.Black;
            this.TextSupplier.IsRemoveSeparator = true;
            this.TextSupplier.LabelWidthPercent = 30;
            this.TextSupplier.Location = new System.Drawing.Point(3, 26);
            this.TextSupplier.MaxLength = 32767;
            this.TextSupplier.MultiLine = false;
            this.TextSupplier.Name = "TextSupplier";
            this.TextSupplier.PasswordChar = '\0';
            this.TextSupplier.ReadOnly = false;
            this.TextSupplier.Separator = " * ";
            this.TextSupplier.Size = new System.Drawing.Size(234, 21);
            this.TextSupplier.TabIndex = 1;
            this.TextSupplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextSupplier.TranslateCaption = true;
            this.TextSupplier.CFLClick += new System.EventHandler(this.TextSupplier_CFLClick);
            this.TextSupplier.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextSupplier_TextBoxValidating);
            // 
            // TextDocumentNumber
            // 
            this.TextDocumentNumber.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextDocumentNumber.Caption = "DocumentNumberShort";
            this.TextDocumentNumber.CFLButtonEnabled = false;
            this.TextDocumentNumber.ForeColor = System.Drawing.Color.Black;
            this.TextDocumentNumber.LabelWidthPercent = 30;
            this.TextDocumentNumber.Location = new System.Drawing.Point(3, 3);
            this.TextDocumentNumber.MaxLength = 32767;
            this.TextDocumentNumber.MultiLine = false;
            this.TextDocumentNumber.Name = "TextDocumentNumber";
            this.TextDocumentNumber.PasswordChar = '\0';
            this.TextDocumentNumber.ReadOnly = false;
            this.TextDocumentNumber.Size = new System.Drawing.Size(234, 21);
            this.TextDocumentNumber.TabIndex = 0;
            this.TextDocumentNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDocumentNumber.TranslateCaption = true;
            this.TextDocumentNumber.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDocumentNumber_TextBoxValidating);
            // 
            // GoodsReceiptPOScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "GoodsReceiptPOShort";
            this.Controls.Add(this.TextDocumentNumber);
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextDueDate);
            this.Controls.Add(this.TextSupplier);
            this.Name = "GoodsReceiptPOScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoodsReceiptPOScreen_Paint);
            this.Controls.SetChildIndex(this.TextSupplier, 0);
            this.Controls.SetChildIndex(this.TextDueDate, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.Controls.SetChildIndex(this.TextDocumentNumber, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextSupplier;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextDueDate;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDocNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDocDueDate;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementSupplier;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPost;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRecv;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextDocumentNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRemarks;
    }
}
