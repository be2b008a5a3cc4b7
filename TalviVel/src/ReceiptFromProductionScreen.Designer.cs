namespace TalviVel.Screens
{
	public partial class ReceiptFromProductionScreen
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPostReceipt;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonReloadReceipt;

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
                components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonPostReceipt = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonReloadReceipt = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.SuspendLayout();
            // 
            // ButtonReload
            // 
            this.ButtonReload.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonReload.Location = new System.Drawing.Point(0, 0);
            this.ButtonReload.Size = new System.Drawing.Size(0, 0);
            this.ButtonReload.Visible = false;
            // 
            // ButtonPost
            // 
            this.ButtonPost.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPost.Location = new System.Drawing.Point(0, 0);
            this.ButtonPost.Size = new System.Drawing.Size(0, 0);
            this.ButtonPost.Visible = false;
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonPostReceipt
            // 
            this.ButtonPostReceipt.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonPostReceipt.ForeColor = System.Drawing.Color.White;
            this.ButtonPostReceipt.IsAccessible = false;
            this.ButtonPostReceipt.Location = new System.Drawing.Point(147, 240);
            this.ButtonPostReceipt.Name = "ButtonPostReceipt";
            this.ButtonPostReceipt.Size = new System.Drawing.Size(90, 25);
            this.ButtonPostReceipt.TabIndex = 5;
            this.ButtonPostReceipt.TabStop = false;
            this.ButtonPostReceipt.Text = "Post";
            this.ButtonPostReceipt.TranslateText = true;
            this.ButtonPostReceipt.Click += new System.EventHandler(this.ButtonPostReceipt_Click);
            // 
            // ButtonReloadReceipt
            // 
            this.ButtonReloadReceipt.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonReloadReceipt.ForeColor = System.Drawing.Color.White;
            this.ButtonReloadReceipt.IsAccessible = false;
            this.ButtonReloadReceipt.Location = new System.Drawing.Point(2, 240);
            this.ButtonReloadReceipt.Name = "ButtonReloadReceipt";
            this.ButtonReloadReceipt.Size = new System.Drawing.Size(90, 25);
            this.ButtonReloadReceipt.TabIndex = 12;
            this.ButtonReloadReceipt.TabStop = false;
            this.ButtonReloadReceipt.Text = "Reload";
            this.ButtonReloadReceipt.TranslateText = true;
            this.ButtonReloadReceipt.Click += new System.EventHandler(this.ButtonReloadReceipt_Click);
            // 
            // ReceiptFromProductionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReceiptFromProductionShort";
            this.Controls.Add(this.ButtonReloadReceipt);
            this.Controls.Add(this.ButtonPostReceipt);
            this.IsFocusingEnabled = false;
            this.Name = "ReceiptFromProductionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptFromProductionScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.Controls.SetChildIndex(this.ButtonPostReceipt , 0);
            this.Controls.SetChildIndex(this.ButtonReloadReceipt, 0);
            this.ResumeLayout(false);

		}

		#endregion
    }
}
