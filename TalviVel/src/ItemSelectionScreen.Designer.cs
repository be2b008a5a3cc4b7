namespace TalviVel.Screens
{
	partial class ItemSelectionScreen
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
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementItemCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementItemName = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.TextItemNameSearch = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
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
			this.PanelDataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.PanelDataRepeater.Controls.Add(this.ValueElementItemCode);
			this.PanelDataRepeater.Controls.Add(this.ValueElementItemName);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 28);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(219, 39);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementItemCode
			// 
			this.ValueElementItemCode.DataField = "UIItemCode";
            this.ValueElementItemCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ValueElementItemCode.Location = new System.Drawing.Point(9, 4);
			this.ValueElementItemCode.Name = "ValueElementItemCode";
			this.ValueElementItemCode.Size = new System.Drawing.Size(207, 15);
			this.ValueElementItemCode.TabIndex = 13;
			this.ValueElementItemCode.TabStop = false;
			this.ValueElementItemCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementItemCode.UoM = "a";
			// 
			// ValueElementItemName
			// 
			this.ValueElementItemName.DataField = "UIItemName";
			this.ValueElementItemName.Location = new System.Drawing.Point(9, 20);
			this.ValueElementItemName.Name = "ValueElementItemName";
			this.ValueElementItemName.Size = new System.Drawing.Size(207, 15);
			this.ValueElementItemName.TabIndex = 12;
			this.ValueElementItemName.TabStop = false;
            this.ValueElementItemName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementItemName.UoM = "a";
			// 
			// ButtonReload
			// 
			this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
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
			// TextItemNameSearch
			// 
			this.TextItemNameSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextItemNameSearch.Caption = "Search";
			this.TextItemNameSearch.CFLButtonEnabled = false;
			this.TextItemNameSearch.ForeColor = System.Drawing.Color.Black;
			this.TextItemNameSearch.LabelWidthPercent = 30;
			this.TextItemNameSearch.Location = new System.Drawing.Point(3, 3);
			this.TextItemNameSearch.MaxLength = 32767;
			this.TextItemNameSearch.MultiLine = false;
			this.TextItemNameSearch.Name = "TextItemNameSearch";
			this.TextItemNameSearch.PasswordChar = '\0';
			this.TextItemNameSearch.ReadOnly = false;
			this.TextItemNameSearch.Size = new System.Drawing.Size(234, 21);
			this.TextItemNameSearch.TabIndex = 1;
			this.TextItemNameSearch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextItemNameSearch.TranslateCaption = true;
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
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
			// ItemSelectionScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "ItemSelection";
			this.Controls.Add(this.ButtonReload);
			this.Controls.Add(this.TextItemNameSearch);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.DataRepeater);
			this.Name = "ItemSelectionScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ItemSelectionScreen_Paint);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.TextItemNameSearch, 0);
			this.Controls.SetChildIndex(this.ButtonReload, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
		private System.Windows.Forms.Panel PanelDataRepeater;
		private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItemName;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItemCode;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextItemNameSearch;
		protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;
	}
}
