namespace BXMobileClientFramework.UI
{
	partial class CustomExternalDataScreen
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
			this.TabPages = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// TabPages
			// 
			this.TabPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabPages.Location = new System.Drawing.Point(0, 0);
			this.TabPages.Name = "TabPages";
			this.TabPages.SelectedIndex = 0;
			this.TabPages.Size = new System.Drawing.Size(240, 268);
			this.TabPages.TabIndex = 2;
			this.TabPages.TabStop = false;
			// 
			// CustomExternalDataScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.TabPages);
			this.Name = "CustomExternalDataScreen";
			this.Controls.SetChildIndex(this.TabPages, 0);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl TabPages;
	}
}
