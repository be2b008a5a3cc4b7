using System.Windows.Forms;

namespace TalviVel.Screens
{
    partial class ReceiptByProductsLinesScreen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLineNo = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextProductionOrder = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 169);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 96);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 169);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineNo);
            this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementLineNo
            // 
            this.ValueElementLineNo.DataField = "UILineNo";
            this.ValueElementLineNo.Location = new System.Drawing.Point(3, 3);
            this.ValueElementLineNo.Name = "ValueElementLineNo";
            this.ValueElementLineNo.Size = new System.Drawing.Size(37, 15);
            this.ValueElementLineNo.TabIndex = 12;
            this.ValueElementLineNo.TabStop = false;
            this.ValueElementLineNo.TextAlign = HorizontalAlignment.Left;
            this.ValueElementLineNo.UoM = "a";
            // 
            // ValueElementWarehouse
            // 
            this.ValueElementWarehouse.DataField = "UIWarehouse";
            this.ValueElementWarehouse.Location = new System.Drawing.Point(40, 20);
            this.ValueElementWarehouse.Name = "ValueElementWarehouse";
            this.ValueElementWarehouse.Size = new System.Drawing.Size(70, 15);
            this.ValueElementWarehouse.TabIndex = 15;
            this.ValueElementWarehouse.TabStop = false;
            this.ValueElementWarehouse.TextAlign = HorizontalAlignment.Left;
            this.ValueElementWarehouse.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
            this.ValueElementQuantityDetails.Location = new System.Drawing.Point(111, 20);
            this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            this.ValueElementQuantityDetails.Size = new System.Drawing.Size(105, 15);
            this.ValueElementQuantityDetails.TabIndex = 14;
            this.ValueElementQuantityDetails.TabStop = false;
            this.ValueElementQuantityDetails.TextAlign = HorizontalAlignment.Right;
            this.ValueElementQuantityDetails.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItem";
            this.ValueElementItem.Location = new System.Drawing.Point(41, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(175, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementIsPrepared
            // 
            this.ValueElementIsPrepared.DataField = "UIIsPrepared";
            this.ValueElementIsPrepared.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementIsPrepared.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.ValueElementIsPrepared.Location = new System.Drawing.Point(5, 21);
            this.ValueElementIsPrepared.Name = "ValueElementIsPrepared";
            this.ValueElementIsPrepared.Size = new System.Drawing.Size(11, 11);
            this.ValueElementIsPrepared.TabIndex = 18;
            this.ValueElementIsPrepared.TabStop = false;
            this.ValueElementIsPrepared.TextAlign = HorizontalAlignment.Center;
            this.ValueElementIsPrepared.UoM = "a";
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
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 46;
            this.TextQuantity.Location = new System.Drawing.Point(3, 72);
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
            // TextProductionOrder
            // 
            this.TextProductionOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextProductionOrder.Caption = "ProductionOrderShort";
            this.TextProductionOrder.CFLButtonEnabled = false;
            this.TextProductionOrder.ForeColor = System.Drawing.Color.Black;
            this.TextProductionOrder.LabelWidthPercent = 30;
            this.TextProductionOrder.Location = new System.Drawing.Point(3, 3);
            this.TextProductionOrder.Name = "TextProductionOrder";
            this.TextProductionOrder.Size = new System.Drawing.Size(234, 21);
            this.TextProductionOrder.TabIndex = 0;
            this.TextProductionOrder.TabStop = false;
            this.TextProductionOrder.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextProductionOrder.TranslateCaption = true;
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "ItemFilter";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 26);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 1;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // ReceiptByProductsLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReceiptByProductsShort";
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextProductionOrder);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "ReceiptByProductsLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptByProductsLinesScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextProductionOrder, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineNo;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementWarehouse;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityDetails;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementIsPrepared;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextProductionOrder;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
    }
}
