namespace TalviVel.Screens
{
    partial class BinAttributesScreen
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
            this.TextBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.SuspendLayout();
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocation.Caption = "BinLocationShort";
            this.TextBinLocation.Location = new System.Drawing.Point(3, 3);
            this.TextBinLocation.Name = "TextBinLocation";
            this.TextBinLocation.PasswordChar = '\0';
            this.TextBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocation.TabIndex = 0;
            this.TextBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocation_Validating);
            //
            // BinAttributesScreen
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "BinAttributesShort";
            this.Controls.Add(this.TextBinLocation);
            this.Name = "BinAttributesScreen";
            this.OKCaption = "Update";
            this.OptionsCaption = "Back";
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.ResumeLayout(false);
        }

        #endregion

        protected BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextBinLocation;
    }
}
