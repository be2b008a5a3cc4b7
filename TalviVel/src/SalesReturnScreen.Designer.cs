using System;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;

namespace TalviVel.Screens {
	public partial class SalesReturnScreen {
		private System.ComponentModel.IContainer components;
		private BXLabelledSeparatorTextBox TextCustomer;
		private BXLabelledTextBox TextDueDate;
		private BXLabelledSeparatorTextBox TextItem;
		private BXDataRepeater DataRepeater;
		private BXButton ButtonReload;
		private Panel PanelDataRepeater;
		private BXDataRepeaterValueElement ValueElementDocNumber;
		private BXDataRepeaterValueElement ValueElementDocDueDate;
		private BXDataRepeaterValueElement ValueElementCustomer;
		private VScrollBar ScrollBarDataRepeater;
		private BXButton ButtonPost;
		private BXDataRepeaterValueElement ValueElementRet;
		private BXLabelledTextBox TextDeliveryDocNum;
		private BXDataRepeaterValueElement ValueElementRemarks;

		#region Designer Code


		protected override void Dispose(bool disposing) {
			// Only managed components are released, and only when disposing explicitly.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.ButtonPost = new BXButton();
			this.ScrollBarDataRepeater = new VScrollBar();
			this.PanelDataRepeater = new Panel();
			this.ValueElementRemarks = new BXDataRepeaterValueElement();
			this.ValueElementRet = new BXDataRepeaterValueElement();
			this.ValueElementDocDueDate = new BXDataRepeaterValueElement();
			this.ValueElementCustomer = new BXDataRepeaterValueElement();
			this.ValueElementDocNumber = new BXDataRepeaterValueElement();
			this.ButtonReload = new BXButton();
			this.DataRepeater = new BXDataRepeater();
			this.TextItem = new BXLabelledSeparatorTextBox();
			this.TextDueDate = new BXLabelledTextBox();
			this.TextCustomer = new BXLabelledSeparatorTextBox();
			this.TextDeliveryDocNum = new BXLabelledTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// ButtonPost
			// 
			this.ButtonPost.BackColor = Color.FromArgb(35, 29, 75);
			this.ButtonPost.ForeColor = Color.White;
			this.ButtonPost.IsAccessible = false;
			this.ButtonPost.Location = new Point(147, 240);
			this.ButtonPost.Name = "ButtonPost";
			this.ButtonPost.Size = new Size(90, 25);
			this.ButtonPost.TabIndex = 6;
			this.ButtonPost.TabStop = false;
			this.ButtonPost.Text = "Post";
			this.ButtonPost.TranslateText = true;
			this.ButtonPost.Click += new EventHandler(this.ButtonPost_Click);
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new Point(222, 95);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new Size(15, 143);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
			this.PanelDataRepeater.Controls.Add(this.ValueElementRet);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
			this.PanelDataRepeater.Controls.Add(this.ValueElementCustomer);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
			this.PanelDataRepeater.Location = new Point(3, 96);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementRemarks
			// 
			this.ValueElementRemarks.DataField = "UIRemarks";
			this.ValueElementRemarks.Location = new Point(3, 37);
			this.ValueElementRemarks.Name = "ValueElementRemarks";
			this.ValueElementRemarks.Size = new Size(213, 15);
			this.ValueElementRemarks.TabIndex = 16;
			this.ValueElementRemarks.TabStop = false;
			this.ValueElementRemarks.TextAlign = HorizontalAlignment.Left;
			this.ValueElementRemarks.UoM = "a";
			// 
			// ValueElementRet
			// 
			this.ValueElementRet.DataField = "UILineCount";
			this.ValueElementRet.Location = new Point(116, 20);
			this.ValueElementRet.Name = "ValueElementRet";
			this.ValueElementRet.Size = new Size(100, 15);
			this.ValueElementRet.TabIndex = 15;
			this.ValueElementRet.TabStop = false;
			this.ValueElementRet.TextAlign = HorizontalAlignment.Right;
			this.ValueElementRet.UoM = "a";
			// 
			// ValueElementDocDueDate
			// 
			this.ValueElementDocDueDate.DataField = "UIDueDate";
			this.ValueElementDocDueDate.Location = new Point(3, 20);
			this.ValueElementDocDueDate.Name = "ValueElementDocDueDate";
			this.ValueElementDocDueDate.Size = new Size(112, 15);
			this.ValueElementDocDueDate.TabIndex = 14;
			this.ValueElementDocDueDate.TabStop = false;
			this.ValueElementDocDueDate.TextAlign = HorizontalAlignment.Left;
			this.ValueElementDocDueDate.UoM = "a";
			// 
			// ValueElementCustomer
			// 
			this.ValueElementCustomer.DataField = "UICustomer";
			this.ValueElementCustomer.Location = new Point(81, 3);
			this.ValueElementCustomer.Name = "ValueElementCustomer";
			this.ValueElementCustomer.Size = new Size(135, 15);
			this.ValueElementCustomer.TabIndex = 13;
			this.ValueElementCustomer.TabStop = false;
			this.ValueElementCustomer.TextAlign = HorizontalAlignment.Left;
			this.ValueElementCustomer.UoM = "a";
			// 
			// ValueElementDocNumber
			// 
			this.ValueElementDocNumber.DataField = "UIDocNum";
			this.ValueElementDocNumber.Location = new Point(3, 3);
			this.ValueElementDocNumber.Name = "ValueElementDocNumber";
			this.ValueElementDocNumber.Size = new Size(77, 15);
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
			this.DataRepeater.Location = new Point(2, 95);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new Size(220, 143);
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
			// TextDeliveryDocNum
			// 
			this.TextDeliveryDocNum.BackColor = Color.FromArgb(247, 247, 247);
			this.TextDeliveryDocNum.Caption = "Delivery";
			this.TextDeliveryDocNum.CFLButtonEnabled = false;
			this.TextDeliveryDocNum.ForeColor = Color.Black;
			this.TextDeliveryDocNum.LabelWidthPercent = 30;
			this.TextDeliveryDocNum.Location = new Point(3, 3);
			this.TextDeliveryDocNum.MaxLength = 32767;
			this.TextDeliveryDocNum.MultiLine = false;
			this.TextDeliveryDocNum.Name = "TextDeliveryDocNum";
			this.TextDeliveryDocNum.PasswordChar = '\0';
			this.TextDeliveryDocNum.ReadOnly = false;
			this.TextDeliveryDocNum.Size = new Size(234, 21);
			this.TextDeliveryDocNum.TabIndex = 0;
			this.TextDeliveryDocNum.TextAlign = HorizontalAlignment.Left;
			this.TextDeliveryDocNum.TranslateCaption = true;
			this.TextDeliveryDocNum.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDeliveryDocNum_TextBoxValidating);
			// 
			// SalesReturnScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Caption = "SalesReturnShort";
			this.Controls.Add(this.TextDeliveryDocNum);
			this.Controls.Add(this.ButtonPost);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.ButtonReload);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextItem);
			this.Controls.Add(this.TextDueDate);
			this.Controls.Add(this.TextCustomer);
			this.Name = "SalesReturnScreen";
			this.Paint += new PaintEventHandler(this.SalesReturnScreen_Paint);
			this.Controls.SetChildIndex(this.TextCustomer, 0);
			this.Controls.SetChildIndex(this.TextDueDate, 0);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.ButtonReload, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.ButtonPost, 0);
			this.Controls.SetChildIndex(this.TextDeliveryDocNum, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
