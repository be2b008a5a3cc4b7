namespace TalviVel.Screens
{
    partial class GoodsReceiptScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextDocDate;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDocNumber;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDocDate;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPost;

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
            this.ButtonPost = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLineCount = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementRemarks = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextDocDate = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextRemarks = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonResume = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPost
            // 
            this.ButtonPost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPost.ForeColor = System.Drawing.Color.White;
            this.ButtonPost.IsAccessible = false;
            this.ButtonPost.Location = new System.Drawing.Point(162, 240);
            this.ButtonPost.Name = "ButtonPost";
            this.ButtonPost.Size = new System.Drawing.Size(75, 25);
            this.ButtonPost.TabIndex = 6;
            this.ButtonPost.TabStop = false;
            this.ButtonPost.Text = "Post";
            this.ButtonPost.TranslateText = true;
            this.ButtonPost.Visible = false;
            this.ButtonPost.Click += new System.EventHandler(this.ButtonPost_Click);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 49);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 189);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineCount);
            this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 50);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementLineCount
            // 
            this.ValueElementLineCount.DataField = "UILineCount";
            this.ValueElementLineCount.Location = new System.Drawing.Point(155, 20);
            this.ValueElementLineCount.Name = "ValueElementLineCount";
            this.ValueElementLineCount.Size = new System.Drawing.Size(60, 15);
            this.ValueElementLineCount.TabIndex = 17;
            this.ValueElementLineCount.TabStop = false;
            this.ValueElementLineCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementLineCount.UoM = "a";
            // 
            // ValueElementRemarks
            // 
            this.ValueElementRemarks.DataField = "UIRemarks";
            this.ValueElementRemarks.Location = new System.Drawing.Point(3, 20);
            this.ValueElementRemarks.Name = "ValueElementRemarks";
            this.ValueElementRemarks.Size = new System.Drawing.Size(151, 15);
            this.ValueElementRemarks.TabIndex = 16;
            this.ValueElementRemarks.TabStop = false;
            this.ValueElementRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementRemarks.UoM = "a";
            // 
            // ValueElementDocDate
            // 
            this.ValueElementDocDate.DataField = "UIDocDate";
            this.ValueElementDocDate.Location = new System.Drawing.Point(103, 3);
            this.ValueElementDocDate.Name = "ValueElementDocDate";
            this.ValueElementDocDate.Size = new System.Drawing.Size(112, 15);
            this.ValueElementDocDate.TabIndex = 14;
            this.ValueElementDocDate.TabStop = false;
            this.ValueElementDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementDocDate.UoM = "a";
            // 
            // ValueElementDocNumber
            // 
            this.ValueElementDocNumber.DataField = "UIHeadCode";
            this.ValueElementDocNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementDocNumber.Name = "ValueElementDocNumber";
            this.ValueElementDocNumber.Size = new System.Drawing.Size(99, 15);
            this.ValueElementDocNumber.TabIndex = 12;
            this.ValueElementDocNumber.TabStop = false;
            this.ValueElementDocNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocNumber.UoM = "a";
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonReload.ForeColor = System.Drawing.Color.White;
            this.ButtonReload.IsAccessible = false;
            this.ButtonReload.Location = new System.Drawing.Point(2, 240);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new System.Drawing.Size(75, 25);
            this.ButtonReload.TabIndex = 5;
            this.ButtonReload.TabStop = false;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 49);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 189);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextDocDate
            // 
            this.TextDocDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDocDate.Caption = "DocDate";
            this.TextDocDate.CFLButtonEnabled = false;
            this.TextDocDate.ForeColor = System.Drawing.Color.Black;
            this.TextDocDate.LabelWidthPercent = 30;
            this.TextDocDate.Location = new System.Drawing.Point(3, 26);
            this.TextDocDate.MaxLength = 32767;
            this.TextDocDate.MultiLine = false;
            this.TextDocDate.Name = "TextDocDate";
            this.TextDocDate.PasswordChar = '\0';
            this.TextDocDate.ReadOnly = false;
            this.TextDocDate.Size = new System.Drawing.Size(234, 21);
            this.TextDocDate.TabIndex = 2;
            this.TextDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDocDate.TranslateCaption = true;
            this.TextDocDate.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDocDate_TextBoxValidating);
            // 
            // TextRemarks
            // 
            this.TextRemarks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextRemarks.Caption = "Remarks";
            this.TextRemarks.CFLButtonEnabled = false;
            this.TextRemarks.ForeColor = System.Drawing.Color.Black;
            this.TextRemarks.LabelWidthPercent = 30;
            this.TextRemarks.Location = new System.Drawing.Point(3, 3);
            this.TextRemarks.MaxLength = 32767;
            this.TextRemarks.MultiLine = false;
            this.TextRemarks.Name = "TextRemarks";
            this.TextRemarks.PasswordChar = '\0';
            this.TextRemarks.ReadOnly = false;
            this.TextRemarks.Size = new System.Drawing.Size(234, 21);
            this.TextRemarks.TabIndex = 13;
            this.TextRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextRemarks.TranslateCaption = true;
            this.TextRemarks.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextRemarks_TextBoxValidating);
            // 
            // ButtonResume
            // 
            this.ButtonResume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonResume.ForeColor = System.Drawing.Color.White;
            this.ButtonResume.IsAccessible = false;
            this.ButtonResume.Location = new System.Drawing.Point(82, 240);
            this.ButtonResume.Name = "ButtonResume";
            this.ButtonResume.Size = new System.Drawing.Size(75, 25);
            this.ButtonResume.TabIndex = 15;
            this.ButtonResume.TabStop = false;
            this.ButtonResume.Text = "Resume";
            this.ButtonResume.TranslateText = true;
            this.ButtonResume.Visible = false;
            this.ButtonResume.Click += new System.EventHandler(this.ButtonResume_Click);
            // 
            // GoodsReceiptScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "GoodsReceipt";
            this.Controls.Add(this.ButtonResume);
            this.Controls.Add(this.TextRemarks);
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextDocDate);
            this.Name = "GoodsReceiptScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoodsReceiptScreen_Paint);
            this.Controls.SetChildIndex(this.TextDocDate, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.Controls.SetChildIndex(this.TextRemarks, 0);
            this.Controls.SetChildIndex(this.ButtonResume, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRemarks;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextRemarks;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonResume;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineCount;
    }
}
