namespace TalviVel.Screens
{
    partial class BusinessPlaceSelectionScreen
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
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementDescription = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 3);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 262);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementDescription);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 4);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 31);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementDescription
            // 
            this.ValueElementDescription.DataField = "UIDescription";
            this.ValueElementDescription.Location = new System.Drawing.Point(3, 8);
            this.ValueElementDescription.Name = "ValueElementDescription";
            this.ValueElementDescription.Size = new System.Drawing.Size(213, 15);
            this.ValueElementDescription.TabIndex = 11;
            this.ValueElementDescription.TabStop = false;
            this.ValueElementDescription.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDescription.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.DataSource = null;
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.FocusedItem = null;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 3);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 262);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.VisualizerPanelSaved = null;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // BusinessPlaceSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "BusinessPlaceSelectionShort";
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "BusinessPlaceSelectionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BusinessPlaceSelectionScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private global::System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private global::System.Windows.Forms.Panel PanelDataRepeater;
        private global::BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDescription;
        private global::BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
    }
}
