using System;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;

namespace TalviVel.Screens
{
  partial class BatchTransferDetailsScreen
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    private BXDataRepeater DataRepeater;
    private BXButton ButtonDelete;
    private Panel PanelDataRepeater;
    private BXDataRepeaterValueElement ValueElementBinCode;
    private BXDataRepeaterValueElement ValueElementBatchSerial;
    private BXDataRepeaterValueElement ValueElementItem;
    private VScrollBar ScrollBarDataRepeater;
    private BXDataRepeaterValueElement ValueElementQuantity;
    private BXLabelledStaticTextBox TextBatchNumber;
    private BXLabelledStaticTextBox TextSalesOrder;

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
      this.ScrollBarDataRepeater = new VScrollBar();
      this.PanelDataRepeater = new Panel();
      this.ValueElementQuantity = new BXDataRepeaterValueElement();
      this.ValueElementBatchSerial = new BXDataRepeaterValueElement();
      this.ValueElementItem = new BXDataRepeaterValueElement();
      this.ValueElementBinCode = new BXDataRepeaterValueElement();
      this.ButtonDelete = new BXButton();
      this.DataRepeater = new BXDataRepeater();
      this.TextSalesOrder = new BXLabelledStaticTextBox();
      this.TextBatchNumber = new BXLabelledStaticTextBox();
      this.PanelDataRepeater.SuspendLayout();
      this.SuspendLayout();
      // 
      // ScrollBarDataRepeater
      // 
      this.ScrollBarDataRepeater.LargeChange = 1;
      this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 49);
      this.ScrollBarDataRepeater.Maximum = 0;
      this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
      this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 189);
      this.ScrollBarDataRepeater.TabIndex = 11;
      // 
      // PanelDataRepeater
      // 
      this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
      this.PanelDataRepeater.Controls.Add(this.ValueElementBatchSerial);
      this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
      this.PanelDataRepeater.Controls.Add(this.ValueElementBinCode);
      this.PanelDataRepeater.Location = new System.Drawing.Point(3, 50);
      this.PanelDataRepeater.Name = "PanelDataRepeater";
      this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
      this.PanelDataRepeater.Visible = false;
      // 
      // ValueElementQuantity
      // 
      this.ValueElementQuantity.DataField = "UIOnHandQuantity";
      this.ValueElementQuantity.Location = new System.Drawing.Point(134, 20);
      this.ValueElementQuantity.Name = "ValueElementQuantity";
      this.ValueElementQuantity.Size = new System.Drawing.Size(82, 15);
      this.ValueElementQuantity.TabIndex = 15;
      this.ValueElementQuantity.TabStop = false;
      this.ValueElementQuantity.TextAlign = HorizontalAlignment.Right;
      this.ValueElementQuantity.UoM = "a";
      // 
      // ValueElementBatchSerial
      // 
      this.ValueElementBatchSerial.DataField = "UIBatchSerial";
      this.ValueElementBatchSerial.Location = new System.Drawing.Point(3, 20);
      this.ValueElementBatchSerial.Name = "ValueElementBatchSerial";
      this.ValueElementBatchSerial.Size = new System.Drawing.Size(130, 15);
      this.ValueElementBatchSerial.TabIndex = 14;
      this.ValueElementBatchSerial.TabStop = false;
      this.ValueElementBatchSerial.TextAlign = HorizontalAlignment.Left;
      this.ValueElementBatchSerial.UoM = "a";
      // 
      // ValueElementItem
      // 
      this.ValueElementItem.DataField = "UIItemCode";
      this.ValueElementItem.Location = new System.Drawing.Point(118, 3);
      this.ValueElementItem.Name = "ValueElementItem";
      this.ValueElementItem.Size = new System.Drawing.Size(98, 15);
      this.ValueElementItem.TabIndex = 13;
      this.ValueElementItem.TabStop = false;
      this.ValueElementItem.TextAlign = HorizontalAlignment.Left;
      this.ValueElementItem.UoM = "a";
      // 
      // ValueElementBinCode
      // 
      this.ValueElementBinCode.DataField = "UIBinLocationCode";
      this.ValueElementBinCode.Location = new System.Drawing.Point(3, 3);
      this.ValueElementBinCode.Name = "ValueElementBinCode";
      this.ValueElementBinCode.Size = new System.Drawing.Size(114, 15);
      this.ValueElementBinCode.TabIndex = 12;
      this.ValueElementBinCode.TabStop = false;
      this.ValueElementBinCode.TextAlign = HorizontalAlignment.Left;
      this.ValueElementBinCode.UoM = "a";
      // 
      // ButtonDelete
      // 
      this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
      this.ButtonDelete.ForeColor = System.Drawing.Color.White;
      this.ButtonDelete.IsAccessible = false;
      this.ButtonDelete.Location = new System.Drawing.Point(2, 240);
      this.ButtonDelete.Name = "ButtonDelete";
      this.ButtonDelete.Size = new System.Drawing.Size(90, 25);
      this.ButtonDelete.TabIndex = 2;
      this.ButtonDelete.Text = "Delete";
      this.ButtonDelete.TranslateText = true;
      this.ButtonDelete.Click += new EventHandler(this.ButtonDelete_Click);
      // 
      // DataRepeater
      // 
      this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
      this.DataRepeater.FocusedIndex = -1;
      this.DataRepeater.ForeColor = System.Drawing.Color.Black;
      this.DataRepeater.Location = new System.Drawing.Point(2, 49);
      this.DataRepeater.Name = "DataRepeater";
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
      this.DataRepeater.Size = new System.Drawing.Size(220, 189);
      this.DataRepeater.TabIndex = 10;
      this.DataRepeater.TabStop = false;
      this.DataRepeater.FocusedChanged += this.DataRepeater_FocusedChanged;
      // 
      // TextSalesOrder
      // 
      this.TextSalesOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextSalesOrder.Caption = "SalesOrder";
      this.TextSalesOrder.CFLButtonEnabled = false;
      this.TextSalesOrder.ForeColor = System.Drawing.Color.Black;
      this.TextSalesOrder.LabelWidthPercent = 30;
      this.TextSalesOrder.Location = new System.Drawing.Point(3, 3);
      this.TextSalesOrder.Name = "TextSalesOrder";
      this.TextSalesOrder.Size = new System.Drawing.Size(234, 21);
      this.TextSalesOrder.TabIndex = 1;
      this.TextSalesOrder.TranslateCaption = true;
      // 
      // TextBatchNumber
      // 
      this.TextBatchNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextBatchNumber.Caption = "BatchNumberShort";
      this.TextBatchNumber.CFLButtonEnabled = false;
      this.TextBatchNumber.ForeColor = System.Drawing.Color.Black;
      this.TextBatchNumber.LabelWidthPercent = 30;
      this.TextBatchNumber.Location = new System.Drawing.Point(3, 26);
      this.TextBatchNumber.Name = "TextBatchNumber";
      this.TextBatchNumber.Size = new System.Drawing.Size(234, 21);
      this.TextBatchNumber.TabIndex = 13;
      this.TextBatchNumber.TranslateCaption = true;
      // 
      // BatchTransferDetailsScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Caption = "BatchDetailsShort";
      this.Controls.Add(this.TextSalesOrder);
      this.Controls.Add(this.TextBatchNumber);
      this.Controls.Add(this.ScrollBarDataRepeater);
      this.Controls.Add(this.PanelDataRepeater);
      this.Controls.Add(this.ButtonDelete);
      this.Controls.Add(this.DataRepeater);
      this.Name = "BatchTransferDetailsScreen";
      this.Paint += this.BatchTransferDetailsScreen_Paint;
      this.Controls.SetChildIndex(this.DataRepeater, 0);
      this.Controls.SetChildIndex(this.ButtonDelete, 0);
      this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
      this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
      this.Controls.SetChildIndex(this.TextBatchNumber, 0);
      this.Controls.SetChildIndex(this.TextSalesOrder, 0);
      this.PanelDataRepeater.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

  }
}
