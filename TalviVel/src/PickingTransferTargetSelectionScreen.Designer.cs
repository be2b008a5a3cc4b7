namespace TalviVel.Screens
{
    partial class PickingTransferTargetSelectionScreen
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextWHBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.LabelHint = new BXMobileClientFrameworkWM6.Controls.BXLabel();
            this.SuspendLayout();
            // 
            // TextWHBinLocation
            // 
            this.TextWHBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextWHBinLocation.Caption = "WarehouseOrBinLocationShort";
            this.TextWHBinLocation.CFLButtonEnabled = true;
            this.TextWHBinLocation.ForeColor = System.Drawing.Color.Black;
            this.TextWHBinLocation.IsRemoveSeparator = true;
            this.TextWHBinLocation.LabelWidthPercent = 36;
            this.TextWHBinLocation.Location = new System.Drawing.Point(3, 46);
            this.TextWHBinLocation.MaxLength = 32767;
            this.TextWHBinLocation.MultiLine = false;
            this.TextWHBinLocation.Name = "TextWHBinLocation";
            this.TextWHBinLocation.PasswordChar = '\0';
            this.TextWHBinLocation.ReadOnly = false;
            this.TextWHBinLocation.Separator = " * ";
            this.TextWHBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextWHBinLocation.TabIndex = 1;
            this.TextWHBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextWHBinLocation.TranslateCaption = true;
            this.TextWHBinLocation.CFLClick += new System.EventHandler(this.TextWHBinLocation_CFLClick);
            this.TextWHBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWHBinLocation_TextBoxValidating);
            // 
            // LabelHint
            // 
            this.LabelHint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LabelHint.ForeColor = System.Drawing.Color.Black;
            this.LabelHint.Location = new System.Drawing.Point(23, 5);
            this.LabelHint.Name = "LabelHint";
            this.LabelHint.Size = new System.Drawing.Size(194, 35);
            this.LabelHint.Text = "PleaseSelectInventoryTransferTargetLocation";
            this.LabelHint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PickingTransferTargetSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Picking";
            this.Controls.Add(this.LabelHint);
            this.Controls.Add(this.TextWHBinLocation);
            this.Name = "PickingTransferTargetSelectionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PickingTransferTargetSelectionScreen_Paint);
            this.Controls.SetChildIndex(this.TextWHBinLocation, 0);
            this.Controls.SetChildIndex(this.LabelHint, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextWHBinLocation;
        private BXMobileClientFrameworkWM6.Controls.BXLabel LabelHint;
    }
}
