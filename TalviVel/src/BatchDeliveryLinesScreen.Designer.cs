using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;

namespace TalviVel.Screens
{
    public partial class BatchDeliveryLinesScreen
    {
        #region Auto-Generated Code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new VScrollBar();
            this.PanelDataRepeater = new Panel();
            this.ValueElementIsPrepared = new BXDataRepeaterValueElement();
            this.ValueElementItemCount = new BXDataRepeaterValueElement();
            this.ValueElementBinLocation = new BXDataRepeaterValueElement();
            this.ValueElementBatchNumber = new BXDataRepeaterValueElement();
            this.ButtonDetails = new BXButton();
            this.DataRepeater = new BXDataRepeater();
            this.TextSalesDoc = new BXLabelledStaticTextBox();
            this.TextBatchNumber = new BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new Point(222, 49);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new Size(15, 189);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItemCount);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinLocation);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBatchNumber);
            this.PanelDataRepeater.Location = new Point(3, 50);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementIsPrepared
            // 
            this.ValueElementIsPrepared.DataField = "UIIsPrepared";
            this.ValueElementIsPrepared.Location = new Point(201, 3);
            this.ValueElementIsPrepared.Name = "ValueElementIsPrepared";
            this.ValueElementIsPrepared.Size = new Size(15, 15);
            this.ValueElementIsPrepared.TabIndex = 15;
            this.ValueElementIsPrepared.TabStop = false;
            this.ValueElementIsPrepared.TextAlign = HorizontalAlignment.Left;
            this.ValueElementIsPrepared.UoM = "a";
            // 
            // ValueElementItemCount
            // 
            this.ValueElementItemCount.DataField = "UIItemCountInBatch";
            this.ValueElementItemCount.Location = new Point(134, 20);
            this.ValueElementItemCount.Name = "ValueElementItemCount";
            this.ValueElementItemCount.Size = new Size(82, 15);
            this.ValueElementItemCount.TabIndex = 14;
            this.ValueElementItemCount.TabStop = false;
            this.ValueElementItemCount.TextAlign = HorizontalAlignment.Right;
            this.ValueElementItemCount.UoM = "a";
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.DataField = "UIBinLocation";
            this.ValueElementBinLocation.Location = new Point(3, 20);
            this.ValueElementBinLocation.Name = "ValueElementBinLocation";
            this.ValueElementBinLocation.Size = new Size(130, 15);
            this.ValueElementBinLocation.TabIndex = 13;
            this.ValueElementBinLocation.TabStop = false;
            this.ValueElementBinLocation.TextAlign = HorizontalAlignment.Left;
            this.ValueElementBinLocation.UoM = "a";
            // 
            // ValueElementBatchNumber
            // 
            this.ValueElementBatchNumber.DataField = "UIBatchNumber";
            this.ValueElementBatchNumber.Location = new Point(3, 3);
            this.ValueElementBatchNumber.Name = "ValueElementBatchNumber";
            this.ValueElementBatchNumber.Size = new Size(196, 15);
            this.ValueElementBatchNumber.TabIndex = 12;
            this.ValueElementBatchNumber.TabStop = false;
            this.ValueElementBatchNumber.TextAlign = HorizontalAlignment.Left;
            this.ValueElementBatchNumber.UoM = "a";
            // 
            // ButtonDetails
            // 
            this.ButtonDetails.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonDetails.ForeColor = Color.White;
            this.ButtonDetails.IsAccessible = false;
            this.ButtonDetails.Location = new Point(2, 240);
            this.ButtonDetails.Name = "ButtonDetails";
            this.ButtonDetails.Size = new Size(90, 25);
            this.ButtonDetails.TabIndex = 2;
            this.ButtonDetails.TabStop = false;
            this.ButtonDetails.Text = "Details";
            this.ButtonDetails.TranslateText = true;
            this.ButtonDetails.Click += new EventHandler(this.ButtonDetails_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = Color.Black;
            this.DataRepeater.Location = new Point(2, 49);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new Size(220, 189);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextSalesDoc
            // 
            this.TextSalesDoc.BackColor = Color.FromArgb(247, 247, 247);
            this.TextSalesDoc.Caption = "SalesOrder";
            this.TextSalesDoc.CFLButtonEnabled = false;
            this.TextSalesDoc.ForeColor = Color.Black;
            this.TextSalesDoc.LabelWidthPercent = 30;
            this.TextSalesDoc.Location = new Point(3, 3);
            this.TextSalesDoc.Name = "TextSalesDoc";
            this.TextSalesDoc.Size = new Size(234, 21);
            this.TextSalesDoc.TabIndex = 0;
            this.TextSalesDoc.TabStop = false;
            this.TextSalesDoc.TextAlign = ContentAlignment.TopLeft;
            this.TextSalesDoc.TranslateCaption = true;
            // 
            // TextBatchNumber
            // 
            this.TextBatchNumber.BackColor = Color.FromArgb(247, 247, 247);
            this.TextBatchNumber.Caption = "BatchNumberShort";
            this.TextBatchNumber.CFLButtonEnabled = false;
            this.TextBatchNumber.ForeColor = Color.Black;
            this.TextBatchNumber.IsRemoveSeparator = true;
            this.TextBatchNumber.LabelWidthPercent = 30;
            this.TextBatchNumber.Location = new Point(3, 26);
            this.TextBatchNumber.MaxLength = 32767;
            this.TextBatchNumber.MultiLine = false;
            this.TextBatchNumber.Name = "TextBatchNumber";
            this.TextBatchNumber.PasswordChar = '\0';
            this.TextBatchNumber.ReadOnly = false;
            this.TextBatchNumber.Separator = " * ";
            this.TextBatchNumber.Size = new Size(234, 21);
            this.TextBatchNumber.TabIndex = 1;
            this.TextBatchNumber.TextAlign = HorizontalAlignment.Left;
            this.TextBatchNumber.TranslateCaption = true;
            this.TextBatchNumber.TextBoxValidating += new CancelEventHandler(this.TextBatchNumber_TextBoxValidating);
            // 
            // BatchDeliveryLinesScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Caption = "BatchDeliveryShort";
            this.Controls.Add(this.TextBatchNumber);
            this.Controls.Add(this.TextSalesDoc);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonDetails);
            this.Controls.Add(this.DataRepeater);
            this.Name = "BatchDeliveryLinesScreen";
            this.Paint += new PaintEventHandler(this.BatchDeliveryLinesScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonDetails, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextSalesDoc, 0);
            this.Controls.SetChildIndex(this.TextBatchNumber, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private BXDataRepeater DataRepeater;
        private BXButton ButtonDetails;
        private Panel PanelDataRepeater;
        private BXDataRepeaterValueElement ValueElementBatchNumber;
        private BXDataRepeaterValueElement ValueElementBinLocation;
        private BXDataRepeaterValueElement ValueElementItemCount;
        private BXDataRepeaterValueElement ValueElementIsPrepared;
        private VScrollBar ScrollBarDataRepeater;
        private BXLabelledStaticTextBox TextSalesDoc;
        private BXLabelledSeparatorTextBox TextBatchNumber;

        #endregion
    }
}
