namespace TalviVel.Screens
{
    partial class TransferStocksMassScreen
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
            this.TextWHBinLocationFrom = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextWHBinLocationTo = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementToBinLocationAbs = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementToBinLocationCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementToWarehouseCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextWHBinLocationFrom
            // 
            this.TextWHBinLocationFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextWHBinLocationFrom.Caption = "WarehouseOrBinLocationFromShort";
            this.TextWHBinLocationFrom.CFLButtonEnabled = true;
            this.TextWHBinLocationFrom.ForeColor = System.Drawing.Color.Black;
            this.TextWHBinLocationFrom.IsRemoveSeparator = true;
            this.TextWHBinLocationFrom.LabelWidthPercent = 36;
            this.TextWHBinLocationFrom.Location = new System.Drawing.Point(3, 3);
            this.TextWHBinLocationFrom.MaxLength = 32767;
            this.TextWHBinLocationFrom.MultiLine = false;
            this.TextWHBinLocationFrom.Name = "TextWHBinLocationFrom";
            this.TextWHBinLocationFrom.PasswordChar = '\0';
            this.TextWHBinLocationFrom.ReadOnly = false;
            this.TextWHBinLocationFrom.Separator = " * ";
            this.TextWHBinLocationFrom.Size = new System.Drawing.Size(234, 21);
            this.TextWHBinLocationFrom.TabIndex = 16;
            this.TextWHBinLocationFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextWHBinLocationFrom.TranslateCaption = true;
            this.TextWHBinLocationFrom.CFLClick += new System.EventHandler(this.TextWHBinLocationFrom_CFLClick);
            this.TextWHBinLocationFrom.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWHBinLocationFrom_TextBoxValidating);
            // 
            // TextWHBinLocationTo
            // 
            this.TextWHBinLocationTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextWHBinLocationTo.Caption = "WarehouseOrBinLocationToShort";
            this.TextWHBinLocationTo.CFLButtonEnabled = true;
            this.TextWHBinLocationTo.ForeColor = System.Drawing.Color.Black;
            this.TextWHBinLocationTo.IsRemoveSeparator = true;
            this.TextWHBinLocationTo.LabelWidthPercent = 36;
            this.TextWHBinLocationTo.Location = new System.Drawing.Point(3, 26);
            this.TextWHBinLocationTo.MaxLength = 32767;
            this.TextWHBinLocationTo.MultiLine = false;
            this.TextWHBinLocationTo.Name = "TextWHBinLocationTo";
            this.TextWHBinLocationTo.PasswordChar = '\0';
            this.TextWHBinLocationTo.ReadOnly = false;
            this.TextWHBinLocationTo.Separator = " * ";
            this.TextWHBinLocationTo.Size = new System.Drawing.Size(234, 21);
            this.TextWHBinLocationTo.TabIndex = 18;
            this.TextWHBinLocationTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextWHBinLocationTo.TranslateCaption = true;
            this.TextWHBinLocationTo.CFLClick += new System.EventHandler(this.TextWHBinLocationTo_CFLClick);
            this.TextWHBinLocationTo.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWHBinLocationTo_TextBoxValidating);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(223, 49);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 216);
            this.ScrollBarDataRepeater.TabIndex = 20;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(3, 49);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 216);
            this.DataRepeater.TabIndex = 19;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementToBinLocationAbs);
            this.PanelDataRepeater.Controls.Add(this.ValueElementToBinLocationCode);
            this.PanelDataRepeater.Controls.Add(this.ValueElementToWarehouseCode);
            this.PanelDataRepeater.Location = new System.Drawing.Point(4, 50);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIOnHandQuantity";
            this.ValueElementQuantity.Location = new System.Drawing.Point(3, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new System.Drawing.Size(213, 15);
            this.ValueElementQuantity.TabIndex = 15;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItemCode";
            this.ValueElementItem.Location = new System.Drawing.Point(3, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(213, 15);
            this.ValueElementItem.TabIndex = 12;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementToWarehouseCode
            // 
            this.ValueElementToWarehouseCode.DataField = "UIToWarehouseCode";
            this.ValueElementToWarehouseCode.Location = new System.Drawing.Point(3, 3);
            this.ValueElementToWarehouseCode.Name = "ValueElementToWarehouseCode";
            this.ValueElementToWarehouseCode.Size = new System.Drawing.Size(213, 15);
            this.ValueElementToWarehouseCode.TabIndex = 21;
            this.ValueElementToWarehouseCode.TabStop = false;
            this.ValueElementToWarehouseCode.Visible = false;
            this.ValueElementToWarehouseCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementToWarehouseCode.UoM = "a";
            // 
            // ValueElementToBinLocationCode
            // 
            this.ValueElementToBinLocationCode.DataField = "UIToBinLocationCode";
            this.ValueElementToBinLocationCode.Location = new System.Drawing.Point(3, 3);
            this.ValueElementToBinLocationCode.Name = "ValueElementToBinLocationCode";
            this.ValueElementToBinLocationCode.Size = new System.Drawing.Size(213, 15);
            this.ValueElementToBinLocationCode.TabIndex = 22;
            this.ValueElementToBinLocationCode.TabStop = false;
            this.ValueElementToBinLocationCode.Visible = false;
            this.ValueElementToBinLocationCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementToBinLocationCode.UoM = "a";
            // 
            // ValueElementToBinLocationAbs
            // 
            this.ValueElementToBinLocationAbs.DataField = "UIToBinLocationAbs";
            this.ValueElementToBinLocationAbs.Location = new System.Drawing.Point(3, 3);
            this.ValueElementToBinLocationAbs.Name = "ValueElementToBinLocationAbs";
            this.ValueElementToBinLocationAbs.Size = new System.Drawing.Size(213, 15);
            this.ValueElementToBinLocationAbs.TabIndex = 23;
            this.ValueElementToBinLocationAbs.TabStop = false;
            this.ValueElementToBinLocationAbs.Visible = false;
            this.ValueElementToBinLocationAbs.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementToBinLocationAbs.UoM = "a";
            // 
            // TransferStocksMassScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "StockTransfer";
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextWHBinLocationTo);
            this.Controls.Add(this.TextWHBinLocationFrom);
            this.IsFocusingEnabled = false;
            this.Name = "TransferStocksMassScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransferStocksMassScreen_Paint);
            this.Controls.SetChildIndex(this.TextWHBinLocationFrom, 0);
            this.Controls.SetChildIndex(this.TextWHBinLocationTo, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextWHBinLocationFrom;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextWHBinLocationTo;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementToBinLocationCode;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementToBinLocationAbs;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementToWarehouseCode;
        #endregion
    }
}
