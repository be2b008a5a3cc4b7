namespace TalviVel.Screens
{
    partial class CreateGoodsReceiptPOScreen
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLines = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementSupplier = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementHeadCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementPOIExists = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextSupplier = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.ButtonResume = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonPost = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 27);
            this.ScrollBarDataRepeater.Maximum = ((int)(0));
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 210);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLines);
            this.PanelDataRepeater.Controls.Add(this.ValueElementSupplier);
            this.PanelDataRepeater.Controls.Add(this.ValueElementHeadCode);
            this.PanelDataRepeater.Controls.Add(this.ValueElementPOIExists);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 28);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementLines
            // 
            this.ValueElementLines.DataField = "UILineCount";
            this.ValueElementLines.Location = new System.Drawing.Point(81, 20);
            this.ValueElementLines.Name = "ValueElementLines";
            this.ValueElementLines.Size = new System.Drawing.Size(135, 15);
            this.ValueElementLines.TabIndex = 15;
            this.ValueElementLines.TabStop = false;
            this.ValueElementLines.Text = "UILineCount";
            this.ValueElementLines.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementLines.UoM = "a";
            // 
            // ValueElementSupplier
            // 
            this.ValueElementSupplier.DataField = "UISupplier";
            this.ValueElementSupplier.Location = new System.Drawing.Point(81, 3);
            this.ValueElementSupplier.Name = "ValueElementSupplier";
            this.ValueElementSupplier.Size = new System.Drawing.Size(135, 15);
            this.ValueElementSupplier.TabIndex = 13;
            this.ValueElementSupplier.TabStop = false;
            this.ValueElementSupplier.Text = "Supplier";
            this.ValueElementSupplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementSupplier.UoM = "a";
            // 
            // ValueElementHeadCode
            // 
            this.ValueElementHeadCode.DataField = "UIHeadCode";
            this.ValueElementHeadCode.Location = new System.Drawing.Point(3, 3);
            this.ValueElementHeadCode.Name = "ValueElementHeadCode";
            this.ValueElementHeadCode.Size = new System.Drawing.Size(77, 15);
            this.ValueElementHeadCode.TabIndex = 12;
            this.ValueElementHeadCode.TabStop = false;
            this.ValueElementHeadCode.Text = "DocNumber";
            this.ValueElementHeadCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementHeadCode.UoM = "a";
            // 
            // ValueElementPOIExists
            // 
            this.ValueElementPOIExists.DataField = "UIPOIPresent";
            this.ValueElementPOIExists.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementPOIExists.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.ValueElementPOIExists.Location = new System.Drawing.Point(3, 20);
            this.ValueElementPOIExists.Name = "ValueElementPOIPresent";
            this.ValueElementPOIExists.Size = new System.Drawing.Size(11, 11);
            this.ValueElementPOIExists.TabIndex = 18;
            this.ValueElementPOIExists.TabStop = false;
            this.ValueElementPOIExists.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementPOIExists.UoM = "";
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonReload.ForeColor = System.Drawing.Color.White;
            this.ButtonReload.IsAccessible = false;
            this.ButtonReload.Location = new System.Drawing.Point(2, 240);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new System.Drawing.Size(75, 25);
            this.ButtonReload.TabIndex = 1;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 27);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 210);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextSupplier
            // 
            this.TextSupplier.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextSupplier.Caption = "Supplier";
            this.TextSupplier.CFLButtonEnabled = true;
            this.TextSupplier.ForeColor = System.Drawing.Color.Black;
            this.TextSupplier.IsRemoveSeparator = true;
            this.TextSupplier.LabelWidthPercent = 30;
            this.TextSupplier.Location = new System.Drawing.Point(3, 3);
            this.TextSupplier.MaxLength = 32767;
            this.TextSupplier.MultiLine = false;
            this.TextSupplier.Name = "TextSupplier";
            this.TextSupplier.PasswordChar = '\0';
            this.TextSupplier.ReadOnly = false;
            this.TextSupplier.Separator = " * ";
            this.TextSupplier.Size = new System.Drawing.Size(234, 21);
            this.TextSupplier.TabIndex = 0;
            this.TextSupplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextSupplier.TranslateCaption = true;
            this.TextSupplier.CFLClick += new System.EventHandler(this.TextSupplier_CFLClick);
            this.TextSupplier.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextSupplier_TextBoxValidating);
            // 
            // ButtonResume
            // 
            this.ButtonResume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonResume.ForeColor = System.Drawing.Color.White;
            this.ButtonResume.IsAccessible = false;
            this.ButtonResume.Location = new System.Drawing.Point(82, 240);
            this.ButtonResume.Name = "ButtonResume";
            this.ButtonResume.Size = new System.Drawing.Size(75, 25);
            this.ButtonResume.TabIndex = 2;
            this.ButtonResume.Text = "Resume";
            this.ButtonResume.TranslateText = true;
            this.ButtonResume.Visible = false;
            this.ButtonResume.Click += new System.EventHandler(this.ButtonResume_Click);
            // 
            // ButtonPost
            // 
            this.ButtonPost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPost.ForeColor = System.Drawing.Color.White;
            this.ButtonPost.IsAccessible = false;
            this.ButtonPost.Location = new System.Drawing.Point(162, 240);
            this.ButtonPost.Name = "ButtonPost";
            this.ButtonPost.Size = new System.Drawing.Size(75, 25);
            this.ButtonPost.TabIndex = 3;
            this.ButtonPost.Text = "Post";
            this.ButtonPost.TranslateText = true;
            this.ButtonPost.Visible = false;
            this.ButtonPost.Click += new System.EventHandler(this.ButtonPost_Click);
            // 
            // CreateGoodsReceiptPOScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreateGoodsReceiptPOShort";
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ButtonResume);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextSupplier);
            this.Name = "CreateGoodsReceiptPOScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateGoodsReceiptPOScreen_Paint);
            this.Controls.SetChildIndex(this.TextSupplier, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonResume, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextSupplier;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementHeadCode;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementSupplier;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLines;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementPOIExists;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonResume;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPost;
    }
}
