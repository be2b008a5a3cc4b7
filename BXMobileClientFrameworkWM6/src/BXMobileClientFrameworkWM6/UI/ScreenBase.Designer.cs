namespace BXMobileClientFrameworkWM6.UI
{
    partial class ScreenBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonCustomizationDebug;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonExtraData;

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
            this.ButtonExtraData = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonCustomizationDebug = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.SuspendLayout();
            // 
            // ButtonExtraData
            // 
            this.ButtonExtraData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonExtraData.ForeColor = System.Drawing.Color.White;
            this.ButtonExtraData.IsAccessible = false;
            this.ButtonExtraData.Location = new System.Drawing.Point(0, 248);
            this.ButtonExtraData.Name = "ButtonExtraData";
            this.ButtonExtraData.Size = new System.Drawing.Size(25, 20);
            this.ButtonExtraData.TabIndex = 1;
            this.ButtonExtraData.Text = "E";
            this.ButtonExtraData.TranslateText = false;
            this.ButtonExtraData.Visible = false;
            this.ButtonExtraData.Click += new System.EventHandler(this.ButtonExtraData_Click);
            // 
            // ButtonCustomizationDebug
            // 
            this.ButtonCustomizationDebug.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonCustomizationDebug.ForeColor = System.Drawing.Color.White;
            this.ButtonCustomizationDebug.IsAccessible = false;
            this.ButtonCustomizationDebug.Location = new System.Drawing.Point(0, 0);
            this.ButtonCustomizationDebug.Name = "ButtonCustomizationDebug";
            this.ButtonCustomizationDebug.Size = new System.Drawing.Size(25, 20);
            this.ButtonCustomizationDebug.TabIndex = 0;
            this.ButtonCustomizationDebug.Text = "C";
            this.ButtonCustomizationDebug.TranslateText = false;
            this.ButtonCustomizationDebug.Visible = false;
            this.ButtonCustomizationDebug.Click += new System.EventHandler(this.ButtonCustomizationDebug_Click);
            // 
            // ScreenBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.ButtonExtraData);
            this.Controls.Add(this.ButtonCustomizationDebug);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "ScreenBase";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
