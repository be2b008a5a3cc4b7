namespace TalviVel.Screens
{
    partial class IssueForProductionScreen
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
            this.ValueElementLineDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementProduct = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDueDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementProductionOrderNo = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextWarehouse = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextDueDate = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextProduct = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextProductionOrderNo = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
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
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
            this.PanelDataRepeater.Controls.Add(this.ValueElementProduct);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDueDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementProductionOrderNo);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 72);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementRemarks
            // 
            this.ValueElementRemarks.DataField = "UIRemarks";
            this.ValueElementRemarks.Location = new System.Drawing.Point(3, 54);
            this.ValueElementRemarks.Name = "ValueElementRemarks";
            this.ValueElementRemarks.Size = new System.Drawing.Size(213, 15);
            this.ValueElementRemarks.TabIndex = 17;
            this.ValueElementRemarks.TabStop = false;
            this.ValueElementRemarks.Text = "Remarks";
            this.ValueElementRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementRemarks.UoM = "a";
            // 
            // ValueElementLineDetails
            // 
            this.ValueElementLineDetails.DataField = "UILineDetails";
            this.ValueElementLineDetails.Location = new System.Drawing.Point(116, 37);
            this.ValueElementLineDetails.Name = "ValueElementLineDetails";
            this.ValueElementLineDetails.Size = new System.Drawing.Size(100, 15);
            this.ValueElementLineDetails.TabIndex = 16;
            this.ValueElementLineDetails.TabStop = false;
            this.ValueElementLineDetails.Text = "LineDetails";
            this.ValueElementLineDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementLineDetails.UoM = "a";
            // 
            // ValueElementWarehouse
            // 
            this.ValueElementWarehouse.DataField = "UIWarehouse";
            this.ValueElementWarehouse.Location = new System.Drawing.Point(3, 37);
            this.ValueElementWarehouse.Name = "ValueElementWarehouse";
            this.ValueElementWarehouse.Size = new System.Drawing.Size(112, 15);
            this.ValueElementWarehouse.TabIndex = 15;
            this.ValueElementWarehouse.TabStop = false;
            this.ValueElementWarehouse.Text = "Warehouse";
            this.ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementWarehouse.UoM = "a";
            // 
            // ValueElementProduct
            // 
            this.ValueElementProduct.DataField = "UIProduct";
            this.ValueElementProduct.Location = new System.Drawing.Point(3, 20);
            this.ValueElementProduct.Name = "ValueElementProduct";
            this.ValueElementProduct.Size = new System.Drawing.Size(213, 15);
            this.ValueElementProduct.TabIndex = 14;
            this.ValueElementProduct.TabStop = false;
            this.ValueElementProduct.Text = "Product";
            this.ValueElementProduct.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementProduct.UoM = "a";
            // 
            // ValueElementDueDate
            // 
            this.ValueElementDueDate.DataField = "UIDueDate";
            this.ValueElementDueDate.Location = new System.Drawing.Point(116, 3);
            this.ValueElementDueDate.Name = "ValueElementDueDate";
            this.ValueElementDueDate.Size = new System.Drawing.Size(100, 15);
            this.ValueElementDueDate.TabIndex = 13;
            this.ValueElementDueDate.TabStop = false;
            this.ValueElementDueDate.Text = "DueDate";
            this.ValueElementDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementDueDate.UoM = "a";
            // 
            // ValueElementProductionOrderNo
            // 
            this.ValueElementProductionOrderNo.DataField = "UIProductionOrderNo";
            this.ValueElementProductionOrderNo.Location = new System.Drawing.Point(3, 3);
            this.ValueElementProductionOrderNo.Name = "ValueElementProductionOrderNo";
            this.ValueElementProductionOrderNo.Size = new System.Drawing.Size(112, 15);
            this.ValueElementProductionOrderNo.TabIndex = 12;
            this.ValueElementProductionOrderNo.TabStop = false;
            this.ValueElementProductionOrderNo.Text = "ProductionOrderNo";
            this.ValueElementProductionOrderNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementProductionOrderNo.UoM = "a";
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
            // TextWarehouse
            // 
            this.TextWarehouse.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextWarehouse.Caption = "Warehouse";
            this.TextWarehouse.CFLButtonEnabled = true;
            this.TextWarehouse.ForeColor = System.Drawing.Color.Black;
            this.TextWarehouse.LabelWidthPercent = 30;
            this.TextWarehouse.Location = new System.Drawing.Point(3, 72);
            this.TextWarehouse.MaxLength = 32767;
            this.TextWarehouse.MultiLine = false;
            this.TextWarehouse.Name = "TextWarehouse";
            this.TextWarehouse.PasswordChar = '\0';
            this.TextWarehouse.ReadOnly = false;
            this.TextWarehouse.Size = new System.Drawing.Size(234, 21);
            this.TextWarehouse.TabIndex = 3;
            this.TextWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextWarehouse.TranslateCaption = true;
            this.TextWarehouse.CFLClick += new System.EventHandler(this.TextWarehouse_CFLClick);
            this.TextWarehouse.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWarehouse_TextBoxValidating);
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
            // TextProduct
            // 
            this.TextProduct.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextProduct.Caption = "Product";
            this.TextProduct.CFLButtonEnabled = true;
            this.TextProduct.ForeColor = System.Drawing.Color.Black;
            this.TextProduct.IsRemoveSeparator = true;
            this.TextProduct.LabelWidthPercent = 30;
            this.TextProduct.Location = new System.Drawing.Point(3, 26);
            this.TextProduct.MaxLength = 32767;
            this.TextProduct.MultiLine = false;
            this.TextProduct.Name = "TextProduct";
            this.TextProduct.PasswordChar = '\0';
            this.TextProduct.ReadOnly = false;
            this.TextProduct.Separator = " * ";
            this.TextProduct.Size = new System.Drawing.Size(234, 21);
            this.TextProduct.TabIndex = 1;
            this.TextProduct.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextProduct.TranslateCaption = true;
            this.TextProduct.CFLClick += new System.EventHandler(this.TextProduct_CFLClick);
            this.TextProduct.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextProduct_TextBoxValidating);
            // 
            // TextProductionOrderNo
            // 
            this.TextProductionOrderNo.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextProductionOrderNo.Caption = "ProductionOrderNumberShort";
            this.TextProductionOrderNo.CFLButtonEnabled = false;
            this.TextProductionOrderNo.ForeColor = System.Drawing.Color.Black;
            this.TextProductionOrderNo.LabelWidthPercent = 30;
            this.TextProductionOrderNo.Location = new System.Drawing.Point(3, 3);
            this.TextProductionOrderNo.MaxLength = 32767;
            this.TextProductionOrderNo.MultiLine = false;
            this.TextProductionOrderNo.Name = "TextProductionOrderNo";
            this.TextProductionOrderNo.PasswordChar = '\0';
            this.TextProductionOrderNo.ReadOnly = false;
            this.TextProductionOrderNo.Size = new System.Drawing.Size(234, 21);
            this.TextProductionOrderNo.TabIndex = 0;
            this.TextProductionOrderNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextProductionOrderNo.TranslateCaption = true;
            this.TextProductionOrderNo.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextProductionOrderNo_TextBoxValidating);
            // 
            // IssueForProductionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "IssueForProductionShort";
            this.Controls.Add(this.TextProductionOrderNo);
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextWarehouse);
            this.Controls.Add(this.TextDueDate);
            this.Controls.Add(this.TextProduct);
            this.Name = "IssueForProductionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IssueForProductionScreen_Paint);
            this.Controls.SetChildIndex(this.TextProduct, 0);
            this.Controls.SetChildIndex(this.TextDueDate, 0);
            this.Controls.SetChildIndex(this.TextWarehouse, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.Controls.SetChildIndex(this.TextProductionOrderNo, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextProductionOrderNo;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextProduct;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextDueDate;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextWarehouse;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonPost;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementProductionOrderNo;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDueDate;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementProduct;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementWarehouse;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineDetails;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRemarks;
    }
}
