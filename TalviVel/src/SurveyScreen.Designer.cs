namespace TalviVel.Screens
{
    partial class SurveyScreen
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.PanelSurveyLabels = new BXMobileClientFrameworkWM6.Controls.BXPanel();
            this.TextInfo = new System.Windows.Forms.TextBox();
            this.LabelSurveyLabels = new BXMobileClientFrameworkWM6.Controls.BXLabel();
            this.ButtonSurvey = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelSurveyLabels.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelSurveyLabels
            // 
            this.PanelSurveyLabels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.PanelSurveyLabels.Controls.Add(this.TextInfo);
            this.PanelSurveyLabels.Controls.Add(this.LabelSurveyLabels);
            this.PanelSurveyLabels.Location = new System.Drawing.Point(3, 3);
            this.PanelSurveyLabels.Name = "PanelSurveyLabels";
            this.PanelSurveyLabels.Size = new System.Drawing.Size(234, 239);
            this.PanelSurveyLabels.TabIndex = 2;
            this.PanelSurveyLabels.Tag = "";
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
            // LabelSurveyLabels
            // 
            this.LabelSurveyLabels.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LabelSurveyLabels.ForeColor = System.Drawing.Color.Black;
            this.LabelSurveyLabels.Location = new System.Drawing.Point(3, 6);
            this.LabelSurveyLabels.Name = "LabelSurveyLabels";
            this.LabelSurveyLabels.Size = new System.Drawing.Size(148, 14);
            this.LabelSurveyLabels.TabIndex = 2;
            this.LabelSurveyLabels.Text = "SurveyLong";
            this.LabelSurveyLabels.TranslateText = true;
            // 
            // ButtonSurvey
            // 
            this.ButtonSurvey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonSurvey.CustomEventHandler = null;
            this.ButtonSurvey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSurvey.ForeColor = System.Drawing.Color.White;
            this.ButtonSurvey.LayoutData = null;
            this.ButtonSurvey.Location = new System.Drawing.Point(2, 240);
            this.ButtonSurvey.Name = "ButtonSurvey";
            this.ButtonSurvey.Size = new System.Drawing.Size(70, 25);
            this.ButtonSurvey.TabIndex = 4;
            this.ButtonSurvey.TabStop = false;
            this.ButtonSurvey.Text = "Survey";
            this.ButtonSurvey.TranslateText = true;
            this.ButtonSurvey.Click += new System.EventHandler(this.ButtonSurvey_Click);
            // 
            // SurveyScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SurveyLong";
            this.Controls.Add(this.PanelSurveyLabels);
            this.Controls.Add(this.ButtonSurvey);
            this.Name = "SurveyScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SurveyScreen_Paint);
            this.Controls.SetChildIndex(this.ButtonSurvey, 0);
            this.Controls.SetChildIndex(this.PanelSurveyLabels, 0);
            this.PanelSurveyLabels.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXPanel PanelSurveyLabels;
        private BXMobileClientFrameworkWM6.Controls.BXLabel LabelSurveyLabels;
        private System.Windows.Forms.TextBox TextInfo;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonSurvey;
    }
}
