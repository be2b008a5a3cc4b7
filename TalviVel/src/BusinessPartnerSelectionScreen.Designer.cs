namespace TalviVel.Screens
{
    partial class BusinessPartnerSelectionScreen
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

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementCardCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementCardName = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextCardNameSearch = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 26);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 213);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.PanelDataRepeater.Controls.Add(this.ValueElementCardCode);
            this.PanelDataRepeater.Controls.Add(this.ValueElementCardName);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 28);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 39);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementCardCode
            // 
            this.ValueElementCardCode.DataField = "UICardCode";
            this.ValueElementCardCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ValueElementCardCode.Location = new System.Drawing.Point(9, 4);
            this.ValueElementCardCode.Name = "ValueElementCardCode";
            this.ValueElementCardCode.Size = new System.Drawing.Size(207, 15);
            this.ValueElementCardCode.TabIndex = 13;
            this.ValueElementCardCode.TabStop = false;
            this.ValueElementCardCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementCardCode.UoM = "a";
            // 
            // ValueElementCardName
            // 
            this.ValueElementCardName.DataField = "UICardName";
            this.ValueElementCardName.Location = new System.Drawing.Point(9, 20);
            this.ValueElementCardName.Name = "ValueElementCardName";
            this.ValueElementCardName.Size = new System.Drawing.Size(207, 15);
            this.ValueElementCardName.TabIndex = 12;
            this.ValueElementCardName.TabStop = false;
            this.ValueElementCardName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementCardName.UoM = "a";
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonReload.ForeColor = System.Drawing.Color.White;
            this.ButtonReload.IsAccessible = false;
            this.ButtonReload.Location = new System.Drawing.Point(2, 240);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new System.Drawing.Size(90, 25);
            this.ButtonReload.TabIndex = 15;
            this.ButtonReload.TabStop = false;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
            // 
            // TextCardNameSearch
            // 
            this.TextCardNameSearch.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextCardNameSearch.Caption = "Search";
            this.TextCardNameSearch.CFLButtonEnabled = false;
            this.TextCardNameSearch.ForeColor = System.Drawing.Color.Black;
            this.TextCardNameSearch.LabelWidthPercent = 30;
            this.TextCardNameSearch.Location = new System.Drawing.Point(3, 3);
            this.TextCardNameSearch.MaxLength = 32767;
            this.TextCardNameSearch.MultiLine = false;
            this.TextCardNameSearch.Name = "TextCardNameSearch";
            this.TextCardNameSearch.PasswordChar = '\0';
            this.TextCardNameSearch.ReadOnly = false;
            this.TextCardNameSearch.Size = new System.Drawing.Size(234, 21);
            this.TextCardNameSearch.TabIndex = 1;
            this.TextCardNameSearch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextCardNameSearch.TranslateCaption = true;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 26);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 213);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // BusinessPartnerSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "BusinessPartnerSelection";
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.TextCardNameSearch);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "BusinessPartnerSelectionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BusinessPartnerSelectionScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextCardNameSearch, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementCardName;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementCardCode;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextCardNameSearch;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;
    }
}
