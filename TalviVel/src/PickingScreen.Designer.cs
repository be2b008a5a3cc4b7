using System;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;

namespace TalviVel.Screens {
	public partial class PickingScreen {
		private System.ComponentModel.IContainer components;
		private BXLabelledSeparatorTextBox TextCustomer;
		private BXLabelledTextBox TextDueDate;
		private BXLabelledSeparatorTextBox TextItem;
		private BXDataRepeater DataRepeater;
		private BXButton ButtonReload;
		private Panel PanelDataRepeater;
		private BXDataRepeaterValueElement ValueElementDocNumber;
		private BXDataRepeaterValueElement ValueElementDocDueDate;
		private VScrollBar ScrollBarDataRepeater;
		private BXDataRepeaterValueElement ValueElementOpenLines;
		private BXLabelledTextBox TextPickListNo;
		private BXDataRepeaterValueElement ValueElementRemarks;

		private BXLabelledSeparatorTextBox TextWarehouse;
		#region Designer Code


		protected override void Dispose(bool disposing) {
			// Only managed components are released, and only when disposing explicitly.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.ScrollBarDataRepeater = new VScrollBar();
			this.PanelDataRepeater = new Panel();
			this.ValueElementRemarks = new BXDataRepeaterValueElement();
			this.ValueElementOpenLines = new BXDataRepeaterValueElement();
			this.ValueElementDocDueDate = new BXDataRepeaterValueElement();
			this.ValueElementDocNumber = new BXDataRepeaterValueElement();
			this.ButtonReload = new BXButton();
			this.DataRepeater = new BXDataRepeater();
			this.TextItem = new BXLabelledSeparatorTextBox();
			this.TextWarehouse = new BXLabelledSeparatorTextBox();
			this.TextDueDate = new BXLabelledTextBox();
			this.TextCustomer = new BXLabelledSeparatorTextBox();
			this.TextPickListNo = new BXLabelledTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new Point(222, 118);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new Size(15, 120);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
			this.PanelDataRepeater.Controls.Add(this.ValueElementOpenLines);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
			this.PanelDataRepeater.Location = new Point(3, 119);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementRemarks
			// 
			this.ValueElementRemarks.DataField = "Remarks";
			this.ValueElementRemarks.Location = new Point(3, 37);
			this.ValueElementRemarks.Name = "ValueElementRemarks";
			this.ValueElementRemarks.Size = new Size(213, 15);
			this.ValueElementRemarks.TabIndex = 16;
			this.ValueElementRemarks.TabStop = false;
			this.ValueElementRemarks.TextAlign = HorizontalAlignment.Left;
			this.ValueElementRemarks.UoM = "a";
			// 
			// ValueElementOpenLines
			// 
			this.ValueElementOpenLines.DataField = "SBBLineCountOpen";
			this.ValueElementOpenLines.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Integer;
			this.ValueElementOpenLines.Location = new Point(116, 20);
			this.ValueElementOpenLines.Name = "ValueElementOpenLines";
			this.ValueElementOpenLines.Size = new Size(100, 15);
			this.ValueElementOpenLines.TabIndex = 15;
			this.ValueElementOpenLines.TabStop = false;
			this.ValueElementOpenLines.TextAlign = HorizontalAlignment.Right;
			this.ValueElementOpenLines.UoM = "a";
			// 
			// ValueElementDocDueDate
			// 
			this.ValueElementDocDueDate.DataField = "PickDate";
			this.ValueElementDocDueDate.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Date;
			this.ValueElementDocDueDate.Location = new Point(3, 20);
			this.ValueElementDocDueDate.Name = "ValueElementDocDueDate";
			this.ValueElementDocDueDate.Size = new Size(112, 15);
			this.ValueElementDocDueDate.TabIndex = 14;
			this.ValueElementDocDueDate.TabStop = false;
			this.ValueElementDocDueDate.TextAlign = HorizontalAlignment.Left;
			this.ValueElementDocDueDate.UoM = "a";
			// 
			// ValueElementDocNumber
			// 
			this.ValueElementDocNumber.DataField = "AbsEntry";
			this.ValueElementDocNumber.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Integer;
			this.ValueElementDocNumber.Location = new Point(3, 3);
			this.ValueElementDocNumber.Name = "ValueElementDocNumber";
			this.ValueElementDocNumber.Size = new Size(213, 15);
			this.ValueElementDocNumber.TabIndex = 12;
			this.ValueElementDocNumber.TabStop = false;
			this.ValueElementDocNumber.TextAlign = HorizontalAlignment.Left;
			this.ValueElementDocNumber.UoM = "a";
			// 
			// ButtonReload
			// 
			this.ButtonReload.BackColor = Color.FromArgb(35, 29, 75);
			this.ButtonReload.ForeColor = Color.White;
			this.ButtonReload.IsAccessible = false;
			this.ButtonReload.Location = new Point(2, 240);
			this.ButtonReload.Name = "ButtonReload";
			this.ButtonReload.Size = new Size(90, 25);
			this.ButtonReload.TabIndex = 5;
			this.ButtonReload.TabStop = false;
			this.ButtonReload.Text = "Reload";
			this.ButtonReload.TranslateText = true;
			this.ButtonReload.Click += new EventHandler(this.ButtonReload_Click);
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = Color.FromArgb(231, 231, 231);
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = Color.Black;
			this.DataRepeater.Location = new Point(2, 118);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new Size(220, 120);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// TextItem
			// 
			this.TextItem.BackColor = Color.FromArgb(247, 247, 247);
			this.TextItem.Caption = "Item";
			this.TextItem.CFLButtonEnabled = true;
			this.TextItem.ForeColor = Color.Black;
			this.TextItem.IsRemoveSeparator = true;
			this.TextItem.LabelWidthPercent = 30;
			this.TextItem.Location = new Point(3, 72);
			this.TextItem.MaxLength = 32767;
			this.TextItem.MultiLine = false;
			this.TextItem.Name = "TextItem";
			this.TextItem.PasswordChar = '\0';
			this.TextItem.ReadOnly = false;
			this.TextItem.Separator = " * ";
			this.TextItem.Size = new Size(234, 21);
			this.TextItem.TabIndex = 3;
			this.TextItem.TextAlign = HorizontalAlignment.Left;
			this.TextItem.TranslateCaption = true;
			this.TextItem.CFLClick += new EventHandler(this.TextItem_CFLClick);
			this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
			// 
			// TextWarehouse
			// 
			this.TextWarehouse.BackColor = Color.FromArgb(247, 247, 247);
			this.TextWarehouse.Caption = "Warehouse";
			this.TextWarehouse.CFLButtonEnabled = true;
			this.TextWarehouse.ForeColor = Color.Black;
			this.TextWarehouse.IsRemoveSeparator = true;
			this.TextWarehouse.LabelWidthPercent = 30;
			this.TextWarehouse.Location = new Point(3, 95);
			this.TextWarehouse.MaxLength = 32767;
			this.TextWarehouse.MultiLine = false;
			this.TextWarehouse.Name = "TextWarehouse";
			this.TextWarehouse.PasswordChar = '\0';
			this.TextWarehouse.ReadOnly = false;
			this.TextWarehouse.Separator = " * ";
			this.TextWarehouse.Size = new Size(234, 21);
			this.TextWarehouse.TabIndex = 4;
			this.TextWarehouse.TextAlign = HorizontalAlignment.Left;
			this.TextWarehouse.TranslateCaption = true;
			this.TextWarehouse.CFLClick += new EventHandler(this.TextWarehouse_CFLClick);
			this.TextWarehouse.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWarehouse_TextBoxValidating);
			// 
			// TextDueDate
			// 
			this.TextDueDate.BackColor = Color.FromArgb(247, 247, 247);
			this.TextDueDate.Caption = "DueDate";
			this.TextDueDate.CFLButtonEnabled = false;
			this.TextDueDate.ForeColor = Color.Black;
			this.TextDueDate.LabelWidthPercent = 30;
			this.TextDueDate.Location = new Point(3, 49);
			this.TextDueDate.MaxLength = 32767;
			this.TextDueDate.MultiLine = false;
			this.TextDueDate.Name = "TextDueDate";
			this.TextDueDate.PasswordChar = '\0';
			this.TextDueDate.ReadOnly = false;
			this.TextDueDate.Size = new Size(234, 21);
			this.TextDueDate.TabIndex = 2;
			this.TextDueDate.TextAlign = HorizontalAlignment.Left;
			this.TextDueDate.TranslateCaption = true;
			this.TextDueDate.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDueDate_TextBoxValidating);
			// 
			// TextCustomer
			// 
			this.TextCustomer.BackColor = Color.FromArgb(247, 247, 247);
			this.TextCustomer.Caption = "Customer";
			this.TextCustomer.CFLButtonEnabled = true;
			this.TextCustomer.ForeColor = Color.Black;
			this.TextCustomer.IsRemoveSeparator = true;
			this.TextCustomer.LabelWidthPercent = 30;
			this.TextCustomer.Location = new Point(3, 26);
			this.TextCustomer.MaxLength = 32767;
			this.TextCustomer.MultiLine = false;
			this.TextCustomer.Name = "TextCustomer";
			this.TextCustomer.PasswordChar = '\0';
			this.TextCustomer.ReadOnly = false;
			this.TextCustomer.Separator = " * ";
			this.TextCustomer.Size = new Size(234, 21);
			this.TextCustomer.TabIndex = 1;
			this.TextCustomer.TextAlign = HorizontalAlignment.Left;
			this.TextCustomer.TranslateCaption = true;
			this.TextCustomer.CFLClick += new EventHandler(this.TextCustomer_CFLClick);
			this.TextCustomer.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextCustomer_TextBoxValidating);
			// 
			// TextPickListNo
			// 
			this.TextPickListNo.BackColor = Color.FromArgb(247, 247, 247);
			this.TextPickListNo.Caption = "PickListNo";
			this.TextPickListNo.CFLButtonEnabled = false;
			this.TextPickListNo.ForeColor = Color.Black;
			this.TextPickListNo.LabelWidthPercent = 30;
			this.TextPickListNo.Location = new Point(3, 3);
			this.TextPickListNo.MaxLength = 32767;
			this.TextPickListNo.MultiLine = false;
			this.TextPickListNo.Name = "TextPickListNo";
			this.TextPickListNo.PasswordChar = '\0';
			this.TextPickListNo.ReadOnly = false;
			this.TextPickListNo.Size = new Size(234, 21);
			this.TextPickListNo.TabIndex = 0;
			this.TextPickListNo.TextAlign = HorizontalAlignment.Left;
			this.TextPickListNo.TranslateCaption = true;
			this.TextPickListNo.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextPickListNo_TextBoxValidating);
			// 
			// PickingScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Caption = "Picking";
			this.Controls.Add(this.TextPickListNo);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.ButtonReload);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextWarehouse);
			this.Controls.Add(this.TextItem);
			this.Controls.Add(this.TextDueDate);
			this.Controls.Add(this.TextCustomer);
			this.Name = "PickingScreen";
			this.Paint += new PaintEventHandler(this.PickingScreen_Paint);
			this.Controls.SetChildIndex(this.TextCustomer, 0);
			this.Controls.SetChildIndex(this.TextDueDate, 0);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.TextWarehouse, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.ButtonReload, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.TextPickListNo, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
