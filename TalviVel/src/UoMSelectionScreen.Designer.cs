using BXMobileClientFrameworkWM6.Controls;
namespace TalviVel.Screens
{
	partial class UoMSelectionScreen
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementAlternativeQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementUoMCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementInfo = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextUoMGroup = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 50);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 215);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementAlternativeQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementUoMCode);
            this.PanelDataRepeater.Controls.Add(this.ValueElementInfo);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 51);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 32);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementAlternativeQuantity
            // 
            this.ValueElementAlternativeQuantity.DataField = "UIAlternativeQuantity";
            this.ValueElementAlternativeQuantity.Location = new System.Drawing.Point(7, 8);
            this.ValueElementAlternativeQuantity.Name = "ValueElementAlternativeQuantity";
            this.ValueElementAlternativeQuantity.Size = new System.Drawing.Size(29, 15);
            this.ValueElementAlternativeQuantity.TabIndex = 14;
            this.ValueElementAlternativeQuantity.TabStop = false;
            this.ValueElementAlternativeQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementAlternativeQuantity.UoM = "a";
            // 
            // ValueElementUoMCode
            // 
            this.ValueElementUoMCode.DataField = "UIUoMCode";
            this.ValueElementUoMCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ValueElementUoMCode.Location = new System.Drawing.Point(36, 8);
            this.ValueElementUoMCode.Name = "ValueElementUoMCode";
            this.ValueElementUoMCode.Size = new System.Drawing.Size(80, 15);
            this.ValueElementUoMCode.TabIndex = 13;
            this.ValueElementUoMCode.TabStop = false;
            this.ValueElementUoMCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementUoMCode.UoM = "a";
            // 
            // ValueElementInfo
            // 
            this.ValueElementInfo.DataField = "UIInfo";
            this.ValueElementInfo.Location = new System.Drawing.Point(116, 8);
            this.ValueElementInfo.Name = "ValueElementInfo";
            this.ValueElementInfo.Size = new System.Drawing.Size(100, 15);
            this.ValueElementInfo.TabIndex = 12;
            this.ValueElementInfo.TabStop = false;
            this.ValueElementInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementInfo.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 50);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 215);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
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
            this.TextItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextItem.TranslateCaption = true;
            // 
            // TextUoMGroup
            // 
            this.TextUoMGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUoMGroup.Caption = "UoM Group";
            this.TextUoMGroup.CFLButtonEnabled = false;
            this.TextUoMGroup.ForeColor = System.Drawing.Color.Black;
            this.TextUoMGroup.LabelWidthPercent = 30;
            this.TextUoMGroup.Location = new System.Drawing.Point(3, 26);
            this.TextUoMGroup.Name = "TextUoMGroup";
            this.TextUoMGroup.Size = new System.Drawing.Size(234, 21);
            this.TextUoMGroup.TabIndex = 1;
            this.TextUoMGroup.TabStop = false;
            this.TextUoMGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextUoMGroup.TranslateCaption = true;
            // 
            // UoMSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "UoMSelection";
            this.Controls.Add(this.TextUoMGroup);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "UoMSelectionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UoMSelectionScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextUoMGroup, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXDataRepeaterValueElement ValueElementInfo;
        private BXLabelledStaticTextBox TextItem;
        private BXLabelledStaticTextBox TextUoMGroup;
        private BXDataRepeaterValueElement ValueElementAlternativeQuantity;
        private BXDataRepeaterValueElement ValueElementUoMCode;
	}
}
