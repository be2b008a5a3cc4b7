namespace TalviVel.Screens
{
	partial class QuantitiesNormalBaseScreen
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
			this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.TextBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementRejected = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.DataRepeaterValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementBinLocation = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ButtonPrint = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.TextTotalQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// TextItem
			// 
			this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextItem.Caption = "Item";
			this.TextItem.CFLButtonEnabled = false;
			this.TextItem.ForeColor = System.Drawing.Color.Black;
			this.TextItem.LabelWidthPercent = 30;
			this.TextItem.Location = new System.Drawing.Point(3, 3);
			this.TextItem.Name = "TextItem";
			this.TextItem.Size = new System.Drawing.Size(234, 21);
			this.TextItem.TabIndex = 0;
			this.TextItem.TabStop = false;
			this.TextItem.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.TextItem.TranslateCaption = true;
			// 
			// TextBinLocation
			// 
			this.TextBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextBinLocation.Caption = "BinLocationShort";
			this.TextBinLocation.CFLButtonEnabled = false;
			this.TextBinLocation.ForeColor = System.Drawing.Color.Black;
			this.TextBinLocation.IsRemoveSeparator = true;
			this.TextBinLocation.LabelWidthPercent = 30;
			this.TextBinLocation.Location = new System.Drawing.Point(3, 26);
			this.TextBinLocation.MaxLength = 32767;
			this.TextBinLocation.MultiLine = false;
			this.TextBinLocation.Name = "TextBinLocation";
			this.TextBinLocation.PasswordChar = '\0';
			this.TextBinLocation.ReadOnly = false;
			this.TextBinLocation.Separator = " * ";
			this.TextBinLocation.Size = new System.Drawing.Size(234, 21);
			this.TextBinLocation.TabIndex = 1;
			this.TextBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextBinLocation.TranslateCaption = true;
			this.TextBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocation_TextBoxValidating);
			// 
			// TextUoM
			// 
			this.TextUoM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextUoM.Caption = "UoM";
			this.TextUoM.CFLButtonEnabled = true;
			this.TextUoM.ForeColor = System.Drawing.Color.Black;
			this.TextUoM.LabelWidthPercent = 30;
			this.TextUoM.Location = new System.Drawing.Point(3, 49);
			this.TextUoM.Name = "TextUoM";
			this.TextUoM.Size = new System.Drawing.Size(234, 21);
			this.TextUoM.TabIndex = 2;
			this.TextUoM.TabStop = false;
			this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.TextUoM.TranslateCaption = true;
			this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
			// 
			// TextQuantity
			// 
			this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextQuantity.Caption = "Quantity";
			this.TextQuantity.CFLButtonEnabled = false;
			this.TextQuantity.ForeColor = System.Drawing.Color.Black;
			this.TextQuantity.LabelWidthPercent = 47;
			this.TextQuantity.Location = new System.Drawing.Point(2, 72);
			this.TextQuantity.MaxLength = 32767;
			this.TextQuantity.MultiLine = false;
			this.TextQuantity.Name = "TextQuantity";
			this.TextQuantity.PasswordChar = '\0';
			this.TextQuantity.ReadOnly = false;
			this.TextQuantity.Size = new System.Drawing.Size(154, 21);
			this.TextQuantity.TabIndex = 3;
			this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextQuantity.TranslateCaption = true;
			this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
			this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
			// 
			// ButtonAdd
			// 
			this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonAdd.ForeColor = System.Drawing.Color.White;
			this.ButtonAdd.IsAccessible = false;
			this.ButtonAdd.Location = new System.Drawing.Point(157, 72);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
			this.ButtonAdd.TabIndex = 4;
			this.ButtonAdd.TabStop = false;
			this.ButtonAdd.Text = "Add";
			this.ButtonAdd.TranslateText = true;
			this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// ButtonUpdate
			// 
			this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
			this.ButtonUpdate.IsAccessible = false;
			this.ButtonUpdate.Location = new System.Drawing.Point(197, 72);
			this.ButtonUpdate.Name = "ButtonUpdate";
			this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
			this.ButtonUpdate.TabIndex = 5;
			this.ButtonUpdate.TabStop = false;
			this.ButtonUpdate.Text = "UpdateShort";
			this.ButtonUpdate.TranslateText = true;
			this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 141);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementRejected);
			this.PanelDataRepeater.Controls.Add(this.DataRepeaterValueElementQuantity);
			this.PanelDataRepeater.Controls.Add(this.ValueElementBinLocation);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementRejected
			// 
			this.ValueElementRejected.DataField = "UIRejected";
			this.ValueElementRejected.Location = new System.Drawing.Point(0, 0);
			this.ValueElementRejected.Name = "ValueElementRejected";
			this.ValueElementRejected.Size = new System.Drawing.Size(0, 0);
			this.ValueElementRejected.TabIndex = 17;
			this.ValueElementRejected.TabStop = false;
			this.ValueElementRejected.Text = "Rejected";
			this.ValueElementRejected.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ValueElementRejected.UoM = "a";
			this.ValueElementRejected.Visible = false;
			// 
			// DataRepeaterValueElementQuantity
			// 
			this.DataRepeaterValueElementQuantity.DataField = "UIOnHandQuantity";
			this.DataRepeaterValueElementQuantity.Location = new System.Drawing.Point(3, 20);
			this.DataRepeaterValueElementQuantity.Name = "DataRepeaterValueElementQuantity";
			this.DataRepeaterValueElementQuantity.Size = new System.Drawing.Size(213, 15);
			this.DataRepeaterValueElementQuantity.TabIndex = 13;
			this.DataRepeaterValueElementQuantity.TabStop = false;
			this.DataRepeaterValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.DataRepeaterValueElementQuantity.UoM = "a";
			// 
			// ValueElementBinLocation
			// 
			this.ValueElementBinLocation.DataField = "UIBinLocationCode";
			this.ValueElementBinLocation.Location = new System.Drawing.Point(3, 3);
			this.ValueElementBinLocation.Name = "ValueElementBinLocation";
			this.ValueElementBinLocation.Size = new System.Drawing.Size(213, 15);
			this.ValueElementBinLocation.TabIndex = 12;
			this.ValueElementBinLocation.TabStop = false;
			this.ValueElementBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementBinLocation.UoM = "a";
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = System.Drawing.Color.Black;
			this.DataRepeater.Location = new System.Drawing.Point(2, 96);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new System.Drawing.Size(220, 141);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.GotFocus += new System.EventHandler(this.DataRepeater_GotFocus);
			this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// ButtonPrint
			// 
			this.ButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonPrint.ForeColor = System.Drawing.Color.White;
			this.ButtonPrint.IsAccessible = false;
			this.ButtonPrint.Location = new System.Drawing.Point(2, 240);
			this.ButtonPrint.Name = "ButtonPrint";
			this.ButtonPrint.Size = new System.Drawing.Size(75, 25);
			this.ButtonPrint.TabIndex = 6;
			this.ButtonPrint.TabStop = false;
			this.ButtonPrint.Text = "Print";
			this.ButtonPrint.TranslateText = true;
			this.ButtonPrint.Click += new System.EventHandler(this.OnPrint_Pressed);
			// 
			// TextTotalQuantity
			// 
			this.TextTotalQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextTotalQuantity.Caption = "QuantityShort";
			this.TextTotalQuantity.CFLButtonEnabled = false;
			this.TextTotalQuantity.ForeColor = System.Drawing.Color.Black;
			this.TextTotalQuantity.LabelWidthPercent = 25;
			this.TextTotalQuantity.Location = new System.Drawing.Point(80, 244);
			this.TextTotalQuantity.Name = "TextTotalQuantity";
			this.TextTotalQuantity.Size = new System.Drawing.Size(158, 21);
			this.TextTotalQuantity.TabIndex = 7;
			this.TextTotalQuantity.TabStop = false;
			this.TextTotalQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.TextTotalQuantity.TranslateCaption = true;
			// 
			// QuantitiesNormalBaseScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.TextTotalQuantity);
			this.Controls.Add(this.ButtonPrint);
			this.Controls.Add(this.ButtonUpdate);
			this.Controls.Add(this.ButtonAdd);
			this.Controls.Add(this.TextQuantity);
			this.Controls.Add(this.TextItem);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextBinLocation);
			this.Controls.Add(this.TextUoM);
			this.Name = "QuantitiesNormalBaseScreen";
			this.Controls.SetChildIndex(this.TextUoM, 0);
			this.Controls.SetChildIndex(this.TextBinLocation, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.TextQuantity, 0);
			this.Controls.SetChildIndex(this.ButtonAdd, 0);
			this.Controls.SetChildIndex(this.ButtonUpdate, 0);
			this.Controls.SetChildIndex(this.ButtonPrint, 0);
			this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		protected BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextItem;
		protected BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextBinLocation;
		protected BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
		protected BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
		protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
		protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
		protected System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
		protected System.Windows.Forms.Panel PanelDataRepeater;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBinLocation;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRejected;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement DataRepeaterValueElementQuantity;
		protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonPrint;
		protected BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextTotalQuantity;
	}
}
