namespace TalviVel.Screens
{
    partial class CreateDeliveryScreen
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
            this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLines = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDeliveryDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementCustomer = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementHeadCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonResume = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonPost = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 28);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 209);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLines);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDeliveryDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementCustomer);
            this.PanelDataRepeater.Controls.Add(this.ValueElementHeadCode);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 29);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementLines
            // 
            this.ValueElementLines.DataField = "UILineCount";
            this.ValueElementLines.Location = new System.Drawing.Point(118, 20);
            this.ValueElementLines.Name = "ValueElementLines";
            this.ValueElementLines.Size = new System.Drawing.Size(98, 15);
            this.ValueElementLines.TabIndex = 15;
            this.ValueElementLines.TabStop = false;
            this.ValueElementLines.Text = "UILineCount";
            this.ValueElementLines.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementLines.UoM = "a";
            // 
            // ValueElementDeliveryDate
            // 
            this.ValueElementDeliveryDate.DataField = "UIDueDate";
            this.ValueElementDeliveryDate.Location = new System.Drawing.Point(3, 20);
            this.ValueElementDeliveryDate.Name = "ValueElementDeliveryDate";
            this.ValueElementDeliveryDate.Size = new System.Drawing.Size(114, 15);
            this.ValueElementDeliveryDate.TabIndex = 14;
            this.ValueElementDeliveryDate.TabStop = false;
            this.ValueElementDeliveryDate.Text = "DeliveryDate";
            this.ValueElementDeliveryDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDeliveryDate.UoM = "a";
            // 
            // ValueElementCustomer
            // 
            this.ValueElementCustomer.DataField = "UICustomer";
            this.ValueElementCustomer.Location = new System.Drawing.Point(81, 3);
            this.ValueElementCustomer.Name = "ValueElementCustomer";
            this.ValueElementCustomer.Size = new System.Drawing.Size(135, 15);
            this.ValueElementCustomer.TabIndex = 13;
            this.ValueElementCustomer.TabStop = false;
            this.ValueElementCustomer.Text = "Supplier";
            this.ValueElementCustomer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementCustomer.UoM = "a";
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
            this.DataRepeater.Location = new System.Drawing.Point(2, 28);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 209);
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
            this.TextCustomer.Location = new System.Drawing.Point(3, 3);
            this.TextCustomer.MaxLength = 32767;
            this.TextCustomer.MultiLine = false;
            this.TextCustomer.Name = "TextCustomer";
            this.TextCustomer.PasswordChar = '\0';
            this.TextCustomer.ReadOnly = false;
            this.TextCustomer.Separator = " * ";
            this.TextCustomer.Size = new System.Drawing.Size(234, 21);
            this.TextCustomer.TabIndex = 0;
            this.TextCustomer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextCustomer.TranslateCaption = true;
            this.TextCustomer.CFLClick += new System.EventHandler(this.TextCustomer_CFLClick);
            this.TextCustomer.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextCustomer_TextBoxValidating);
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
            this.ButtonPost.TabIndex = 13;
            this.ButtonPost.Text = "Post";
            this.ButtonPost.TranslateText = true;
            this.ButtonPost.Visible = false;
            this.ButtonPost.Click += new System.EventHandler(this.ButtonPost_Click);
            // 
            // CreateDeliveryScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreateDelivery";
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ButtonResume);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextCustomer);
            this.Name = "CreateDeliveryScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateDeliveryScreen_Paint);
            this.Controls.SetChildIndex(this.TextCustomer, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonResume, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextCustomer;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementHeadCode;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDeliveryDate;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementCustomer;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLines;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonResume;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPost;
    }
}
