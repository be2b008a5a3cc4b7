namespace BXMobileClientFrameworkWM6.Controls
{
    partial class BXLabelledPictureBox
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
            this.InnerLabel = new System.Windows.Forms.Label();
            this.InnerPictureBox = new System.Windows.Forms.PictureBox();
            this.InnerBorderPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // InnerLabel
            // 
            this.InnerLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.InnerLabel.ForeColor = System.Drawing.Color.Black;
            this.InnerLabel.Location = new System.Drawing.Point(0, 50);
            this.InnerLabel.Name = "InnerLabel";
            this.InnerLabel.Size = new System.Drawing.Size(52, 16);
            this.InnerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InnerPictureBox
            // 
            this.InnerPictureBox.Location = new System.Drawing.Point(1, 1);
            this.InnerPictureBox.Name = "InnerPictureBox";
            this.InnerPictureBox.Size = new System.Drawing.Size(46, 46);
            this.InnerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.InnerPictureBox.Click += new System.EventHandler(this.InnerPictureBox_Click);
            // 
            // InnerBorderPanel
            // 
            this.InnerBorderPanel.BackColor = System.Drawing.Color.Black;
            this.InnerBorderPanel.Location = new System.Drawing.Point(0, 0);
            this.InnerBorderPanel.Name = "InnerBorderPanel";
            this.InnerBorderPanel.Size = new System.Drawing.Size(48, 48);
            this.InnerBorderPanel.Visible = false;
            // 
            // BXLabelledPictureBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.InnerLabel);
            this.Controls.Add(this.InnerPictureBox);
            this.Controls.Add(this.InnerBorderPanel);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "BXLabelledPictureBox";
            this.Size = new System.Drawing.Size(66, 69);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label InnerLabel;
        private System.Windows.Forms.PictureBox InnerPictureBox;
        private System.Windows.Forms.Panel InnerBorderPanel;
    }
}
