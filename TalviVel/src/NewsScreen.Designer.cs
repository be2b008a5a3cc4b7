namespace TalviVel.Screens
{
    partial class NewsScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.PanelNewsLabels = new BXMobileClientFrameworkWM6.Controls.BXPanel();
            this.TextInfo = new System.Windows.Forms.TextBox();
            this.LabelNewsLabels = new BXMobileClientFrameworkWM6.Controls.BXLabel();
            this.ButtonNews = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonRoadmap = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelNewsLabels.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelNewsLabels
            // 
            this.PanelNewsLabels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.PanelNewsLabels.Controls.Add(this.TextInfo);
            this.PanelNewsLabels.Controls.Add(this.LabelNewsLabels);
            this.PanelNewsLabels.Location = new System.Drawing.Point(3, 3);
            this.PanelNewsLabels.Name = "PanelNewsLabels";
            this.PanelNewsLabels.Size = new System.Drawing.Size(234, 239);
            this.PanelNewsLabels.TabIndex = 2;
            this.PanelNewsLabels.Tag = "";
            // 
            // TextInfo
            // 
            this.TextInfo.BackColor = System.Drawing.Color.White;
            this.TextInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular);
            this.TextInfo.ForeColor = System.Drawing.Color.Black;
            this.TextInfo.Location = new System.Drawing.Point(0, 22);
            this.TextInfo.Multiline = true;
            this.TextInfo.Name = "TextInfo";
            this.TextInfo.ReadOnly = true;
            this.TextInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TextInfo.Size = new System.Drawing.Size(231, 209);
            this.TextInfo.TabIndex = 1;
            this.TextInfo.TabStop = false;
            this.TextInfo.Text = "SurveyDescription";
            // 
            // LabelNewsLabels
            // 
            this.LabelNewsLabels.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LabelNewsLabels.ForeColor = System.Drawing.Color.Black;
            this.LabelNewsLabels.Location = new System.Drawing.Point(3, 6);
            this.LabelNewsLabels.Name = "LabelNewsLabels";
            this.LabelNewsLabels.Size = new System.Drawing.Size(148, 14);
            this.LabelNewsLabels.TabIndex = 2;
            this.LabelNewsLabels.Text = "News";
            this.LabelNewsLabels.TranslateText = true;
            // 
            // ButtonNews
            // 
            this.ButtonNews.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonNews.CustomEventHandler = null;
            this.ButtonNews.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonNews.ForeColor = System.Drawing.Color.White;
            this.ButtonNews.LayoutData = null;
            this.ButtonNews.Location = new System.Drawing.Point(2, 240);
            this.ButtonNews.Name = "ButtonNews";
            this.ButtonNews.Size = new System.Drawing.Size(70, 25);
            this.ButtonNews.TabIndex = 4;
            this.ButtonNews.TabStop = false;
            this.ButtonNews.Text = "News";
            this.ButtonNews.TranslateText = true;
            this.ButtonNews.Click += new System.EventHandler(this.ButtonNews_Click);
            // 
            // ButtonRoadmap
            // 
            this.ButtonRoadmap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonRoadmap.CustomEventHandler = null;
            this.ButtonRoadmap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonRoadmap.ForeColor = System.Drawing.Color.White;
            this.ButtonRoadmap.LayoutData = null;
            this.ButtonRoadmap.Location = new System.Drawing.Point(74, 240);
            this.ButtonRoadmap.Name = "ButtonRoadmap";
            this.ButtonRoadmap.Size = new System.Drawing.Size(80, 25);
            this.ButtonRoadmap.TabIndex = 4;
            this.ButtonRoadmap.TabStop = false;
            this.ButtonRoadmap.Text = "Roadmap";
            this.ButtonRoadmap.TranslateText = true;
            this.ButtonRoadmap.Click += new System.EventHandler(this.ButtonRoadmap_Click);
            // 
            // NewsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "News";
            this.Controls.Add(this.PanelNewsLabels);
            this.Controls.Add(this.ButtonNews);
            this.Controls.Add(this.ButtonRoadmap);
            this.Name = "NewsScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NewsScreen_Paint);
            this.Controls.SetChildIndex(this.ButtonNews, 0);
            this.Controls.SetChildIndex(this.ButtonRoadmap, 0);
            this.Controls.SetChildIndex(this.PanelNewsLabels, 0);
            this.PanelNewsLabels.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private global::BXMobileClientFrameworkWM6.Controls.BXPanel PanelNewsLabels;
        private global::System.Windows.Forms.TextBox TextInfo;
        private global::BXMobileClientFrameworkWM6.Controls.BXLabel LabelNewsLabels;
        private global::BXMobileClientFrameworkWM6.Controls.BXButton ButtonNews;
        private global::BXMobileClientFrameworkWM6.Controls.BXButton ButtonRoadmap;
    }
}
