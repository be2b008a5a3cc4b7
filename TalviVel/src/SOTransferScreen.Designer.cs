namespace TalviVel.Screens {
    partial class SOTransferScreen {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextDueDate = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementRemarks = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementPrep = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocDueDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementSupplier = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementAvailableStocksInWarehouseForLines = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.ButtonPost = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextDocumentNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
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
            this.TextItem.TabIndex = 4;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.CFLClick += new System.EventHandler(this.TextItem_CFLClick);
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // TextDueDate
            // 
            this.TextDueDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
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
            this.TextDueDate.TabIndex = 3;
            this.TextDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDueDate.TranslateCaption = true;
            this.TextDueDate.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDueDate_TextBoxValidating);
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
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
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
            this.PanelDataRepeater.Controls.Add(this.ValueElementPrep);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementSupplier);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementAvailableStocksInWarehouseForLines);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 96);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementRemarks
            // 
            this.ValueElementRemarks.DataField = "UIRemarks";
            this.ValueElementRemarks.Location = new System.Drawing.Point(3, 37);
            this.ValueElementRemarks.Name = "ValueElementRemarks";
            this.ValueElementRemarks.Size = new System.Drawing.Size(197, 15);
            this.ValueElementRemarks.TabIndex = 16;
            this.ValueElementRemarks.TabStop = false;
            this.ValueElementRemarks.Text = "DocDueDate";
            this.ValueElementRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementRemarks.UoM = "a";
            // 
            // ValueElementPrep
            // 
            this.ValueElementPrep.DataField = "UIPreparedForTransfer";
            this.ValueElementPrep.Location = new System.Drawing.Point(116, 20);
            this.ValueElementPrep.Name = "ValueElementPrep";
            this.ValueElementPrep.Size = new System.Drawing.Size(100, 15);
            this.ValueElementPrep.TabIndex = 15;
            this.ValueElementPrep.TabStop = false;
            this.ValueElementPrep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementPrep.UoM = "a";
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
            this.ValueElementSupplier.Location = new System.Drawing.Point(81, 3);
            this.ValueElementSupplier.Name = "ValueElementSupplier";
            this.ValueElementSupplier.Size = new System.Drawing.Size(135, 15);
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
            this.ValueElementDocNumber.Size = new System.Drawing.Size(77, 15);
            this.ValueElementDocNumber.TabIndex = 12;
            this.ValueElementDocNumber.TabStop = false;
            this.ValueElementDocNumber.Text = "DocNumber";
            this.ValueElementDocNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocNumber.UoM = "a";
            // 
            // ValueElementAvailableStocksInWarehouseForLines
            // 
            this.ValueElementAvailableStocksInWarehouseForLines.DataField = "UIAvailableStocksInWarehouseForLines";
            this.ValueElementAvailableStocksInWarehouseForLines.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementAvailableStocksInWarehouseForLines.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ValueElementAvailableStocksInWarehouseForLines.Location = new System.Drawing.Point(203, 39);
            this.ValueElementAvailableStocksInWarehouseForLines.Name = "ValueElementAvailableStocksInWarehouseForLines";
            this.ValueElementAvailableStocksInWarehouseForLines.Size = new System.Drawing.Size(11, 11);
            this.ValueElementAvailableStocksInWarehouseForLines.TabIndex = 20;
            this.ValueElementAvailableStocksInWarehouseForLines.TabStop = false;
            this.ValueElementAvailableStocksInWarehouseForLines.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementAvailableStocksInWarehouseForLines.UoM = "a";
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 95);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 143);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // ButtonPost
            // 
            this.ButtonPost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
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
            // TextDocumentNumber
            // 
            this.TextDocumentNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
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
            this.TextDocumentNumber.TabIndex = 1;
            this.TextDocumentNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDocumentNumber.TranslateCaption = true;
            this.TextDocumentNumber.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDocumentNumber_TextBoxValidating);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 95);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 143);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextCustomer
            // 
            this.TextCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextCustomer.Caption = "Customer";
            this.TextCustomer.CFLButtonEnabled = true;
            this.TextCustomer.ForeColor = System.Drawing.Color.Black;
            this.TextCustomer.IsRemoveSeparator = true;
            this.TextCustomer.LabelWidthPercent = 30;
            this.TextCustomer.Location = new System.Drawing.Point(3, 26);
            this.TextCustomer.MaxLength = 32767;
            this.TextCustomer.MultiLine = false;
            this.TextCustomer.Name = "TextCustomer";
            this.TextCustomer.PasswordChar = '\0';
            this.TextCustomer.ReadOnly = false;
            this.TextCustomer.Separator = " * ";
            this.TextCustomer.Size = new System.Drawing.Size(234, 21);
            this.TextCustomer.TabIndex = 2;
            this.TextCustomer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextCustomer.TranslateCaption = true;
            this.TextCustomer.CFLClick += new System.EventHandler(this.TextCustomer_CFLClick);
            this.TextCustomer.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextCustomer_TextBoxValidating);
            // 
            // SOTransferScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SOTransfer";
            this.Controls.Add(this.TextCustomer);
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextDueDate);
            this.Controls.Add(this.TextDocumentNumber);
            this.Name = "SOTransferScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SOTransferScreen_Paint);
            this.Controls.SetChildIndex(this.TextDocumentNumber, 0);
            this.Controls.SetChildIndex(this.TextDueDate, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.Controls.SetChildIndex(this.TextCustomer, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Module UI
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
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementPrep;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRemarks;
        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextDocumentNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouseForLines;
        #region NON MODULE UI

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextCustomer;
        #endregion
    }
}
