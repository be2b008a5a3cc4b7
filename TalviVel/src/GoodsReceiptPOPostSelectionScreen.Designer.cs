namespace TalviVel.Screens
{
    partial class GoodsReceiptPOPostSelectionScreen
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

        private void InitializeComponent()
        {
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementRemarks = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementRecv = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocDueDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementSupplier = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterMulti();
            this.LabelHint = new BXMobileClientFrameworkWM6.Controls.BXLabel();
            this.POINumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.FolioNumberFrom = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.FolioNumberTo = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
            this.PanelDataRepeater.Controls.Add(this.ValueElementRecv);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementSupplier);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 25);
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
            this.ValueElementDocDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocDueDate.UoM = "a";
            // 
            // ValueElementSupplier
            // 
            this.ValueElementSupplier.DataField = "UICardCode";
            this.ValueElementSupplier.Location = new System.Drawing.Point(91, 3);
            this.ValueElementSupplier.Name = "ValueElementSupplier";
            this.ValueElementSupplier.Size = new System.Drawing.Size(125, 15);
            this.ValueElementSupplier.TabIndex = 13;
            this.ValueElementSupplier.TabStop = false;
            this.ValueElementSupplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementSupplier.UoM = "a";
            // 
            // ValueElementDocNumber
            // 
            this.ValueElementDocNumber.DataField = "UIDocNum";
            this.ValueElementDocNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementDocNumber.Name = "ValueElementDocNumber";
            this.ValueElementDocNumber.Size = new System.Drawing.Size(87, 15);
            this.ValueElementDocNumber.TabIndex = 12;
            this.ValueElementDocNumber.TabStop = false;
            this.ValueElementDocNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocNumber.UoM = "a";
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 24);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 222);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.DataRepeater.DataSource = null;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 24);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 222);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // LabelHint
            // 
            this.LabelHint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LabelHint.ForeColor = System.Drawing.Color.Black;
            this.LabelHint.Location = new System.Drawing.Point(0, 5);
            this.LabelHint.Name = "LabelHint";
            this.LabelHint.Size = new System.Drawing.Size(240, 20);
            this.LabelHint.Text = "PleaseSelectDocumentsToPost";
            this.LabelHint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // POINumber
            // 
            this.POINumber.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.POINumber.Caption = "POIShort";
            this.POINumber.CFLButtonEnabled = false;
            this.POINumber.ForeColor = System.Drawing.Color.Black;
            this.POINumber.LabelWidthPercent = 35;
            this.POINumber.Location = new System.Drawing.Point(3, 24);
            this.POINumber.MaxLength = 32767;
            this.POINumber.MultiLine = false;
            this.POINumber.Name = "POINumber";
            this.POINumber.PasswordChar = '\0';
            this.POINumber.ReadOnly = false;
            this.POINumber.Size = new System.Drawing.Size(234, 21);
            this.POINumber.TabIndex = 1;
            this.POINumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.POINumber.TranslateCaption = true;
            this.POINumber.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.POINumber_TextBoxValidating);
            this.SuspendLayout();
            this.POINumber.Visible = false;
            // 
            // FolioNumberFrom
            // 
            this.FolioNumberFrom.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.FolioNumberFrom.Caption = "FolioNumberFrom";
            this.FolioNumberFrom.CFLButtonEnabled = false;
            this.FolioNumberFrom.ForeColor = System.Drawing.Color.Black;
            this.FolioNumberFrom.LabelWidthPercent = 35;
            this.FolioNumberFrom.Location = new System.Drawing.Point(3, 47);
            this.FolioNumberFrom.MaxLength = 32767;
            this.FolioNumberFrom.MultiLine = false;
            this.FolioNumberFrom.Name = "FolioNumberFrom";
            this.FolioNumberFrom.PasswordChar = '\0';
            this.FolioNumberFrom.ReadOnly = false;
            this.FolioNumberFrom.Size = new System.Drawing.Size(234, 21);
            this.FolioNumberFrom.TabIndex = 2;
            this.FolioNumberFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FolioNumberFrom.TranslateCaption = true;
            this.FolioNumberFrom.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.FolioNumberFrom_TextBoxValidating);
            this.SuspendLayout();
            this.FolioNumberFrom.Visible = false;
            // 
            // FolioNumberTo
            // 
            this.FolioNumberTo.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.FolioNumberTo.Caption = "FolioNumberTo";
            this.FolioNumberTo.CFLButtonEnabled = false;
            this.FolioNumberTo.ForeColor = System.Drawing.Color.Black;
            this.FolioNumberTo.LabelWidthPercent = 35;
            this.FolioNumberTo.Location = new System.Drawing.Point(3, 70);
            this.FolioNumberTo.MaxLength = 32767;
            this.FolioNumberTo.MultiLine = false;
            this.FolioNumberTo.Name = "FolioNumberTo";
            this.FolioNumberTo.PasswordChar = '\0';
            this.FolioNumberTo.ReadOnly = false;
            this.FolioNumberTo.Size = new System.Drawing.Size(234, 21);
            this.FolioNumberTo.TabIndex = 3;
            this.FolioNumberTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FolioNumberTo.TranslateCaption = true;
            this.FolioNumberTo.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.FolioNumberTo_TextBoxValidating);
            this.FolioNumberTo.Visible = false;
            // 
            // GoodsReceiptPOPostSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "GoodsReceiptPOPostShort";
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.LabelHint);
            this.Controls.Add(this.POINumber);
            this.Controls.Add(this.FolioNumberFrom);
            this.Controls.Add(this.FolioNumberTo);
            this.Name = "GoodsReceiptPOPostSelectionScreen";
            this.Controls.SetChildIndex(this.LabelHint, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
            this.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterMulti DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRemarks;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRecv;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDocDueDate;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementSupplier;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDocNumber;
        private BXMobileClientFrameworkWM6.Controls.BXLabel LabelHint;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox POINumber;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox FolioNumberFrom;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox FolioNumberTo;
    }
}
