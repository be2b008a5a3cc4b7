namespace TalviVel.Screens
{
  partial class GoodsIssueLinesScreen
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
      this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
      this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.TextPrice = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
      this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
      this.TextWarehouse = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
      this.TextAccount = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.PanelDataRepeater.SuspendLayout();
      this.SuspendLayout();
      // 
      // ScrollBarDataRepeater
      // 
      this.ScrollBarDataRepeater.LargeChange = 1;
      this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 119);
      this.ScrollBarDataRepeater.Maximum = 0;
      this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
      this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 146);
      this.ScrollBarDataRepeater.TabIndex = 11;
      // 
      // PanelDataRepeater
      // 
      this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
      this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
      this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
      this.PanelDataRepeater.Location = new System.Drawing.Point(3, 120);
      this.PanelDataRepeater.Name = "PanelDataRepeater";
      this.PanelDataRepeater.Size = new System.Drawing.Size(218, 38);
      this.PanelDataRepeater.Visible = false;
      // 
      // ValueElementWarehouse
      // 
      this.ValueElementWarehouse.DataField = "UIWarehouse";
      this.ValueElementWarehouse.Location = new System.Drawing.Point(3, 20);
      this.ValueElementWarehouse.Name = "ValueElementWarehouse";
      this.ValueElementWarehouse.Size = new System.Drawing.Size(91, 15);
      this.ValueElementWarehouse.TabIndex = 15;
      this.ValueElementWarehouse.TabStop = false;
      this.ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.ValueElementWarehouse.UoM = "a";
      // 
      // ValueElementItem
      // 
      this.ValueElementItem.DataField = "UIItem";
      this.ValueElementItem.Location = new System.Drawing.Point(3, 3);
      this.ValueElementItem.Name = "ValueElementItem";
      this.ValueElementItem.Size = new System.Drawing.Size(212, 15);
      this.ValueElementItem.TabIndex = 13;
      this.ValueElementItem.TabStop = false;
      this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.ValueElementItem.UoM = "a";
      // 
      // ValueElementQuantity
      // 
      this.ValueElementQuantity.DataField = "UIQuantity";
      this.ValueElementQuantity.Location = new System.Drawing.Point(95, 20);
      this.ValueElementQuantity.Name = "ValueElementQuantity";
      this.ValueElementQuantity.Size = new System.Drawing.Size(120, 15);
      this.ValueElementQuantity.TabIndex = 14;
      this.ValueElementQuantity.TabStop = false;
      this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ValueElementQuantity.UoM = "a";
      // 
      // ButtonUpdate
      // 
      this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
      this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
      this.ButtonUpdate.IsAccessible = false;
      this.ButtonUpdate.Location = new System.Drawing.Point(197, 95);
      this.ButtonUpdate.Name = "ButtonUpdate";
      this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
      this.ButtonUpdate.TabIndex = 7;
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
      this.ButtonAdd.Location = new System.Drawing.Point(157, 95);
      this.ButtonAdd.Name = "ButtonAdd";
      this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
      this.ButtonAdd.TabIndex = 6;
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
      this.TextQuantity.Location = new System.Drawing.Point(2, 95);
      this.TextQuantity.MaxLength = 32767;
      this.TextQuantity.MultiLine = false;
      this.TextQuantity.Name = "TextQuantity";
      this.TextQuantity.PasswordChar = '\0';
      this.TextQuantity.ReadOnly = false;
      this.TextQuantity.Size = new System.Drawing.Size(155, 21);
      this.TextQuantity.TabIndex = 5;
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
      this.TextUoM.Location = new System.Drawing.Point(3, 72);
      this.TextUoM.Name = "TextUoM";
      this.TextUoM.Size = new System.Drawing.Size(234, 21);
      this.TextUoM.TabIndex = 4;
      this.TextUoM.TabStop = false;
      this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.TextUoM.TranslateCaption = true;
      this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
      // 
      // TextPrice
      // 
      this.TextPrice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextPrice.Caption = "PriceAccountShort";
      this.TextPrice.CFLButtonEnabled = false;
      this.TextPrice.ForeColor = System.Drawing.Color.Black;
      this.TextPrice.LabelWidthPercent = 47;
      this.TextPrice.Location = new System.Drawing.Point(3, 49);
      this.TextPrice.Name = "TextPrice";
      this.TextPrice.Size = new System.Drawing.Size(150, 21);
      this.TextPrice.TabIndex = 2;
      this.TextPrice.TabStop = false;
      this.TextPrice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.TextPrice.TranslateCaption = true;
      // 
      // DataRepeater
      // 
      this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
      this.DataRepeater.FocusedIndex = -1;
      this.DataRepeater.ForeColor = System.Drawing.Color.Black;
      this.DataRepeater.Location = new System.Drawing.Point(2, 119);
      this.DataRepeater.Name = "DataRepeater";
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
      this.DataRepeater.Size = new System.Drawing.Size(220, 146);
      this.DataRepeater.TabIndex = 10;
      this.DataRepeater.TabStop = false;
      this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
      // 
      // TextItem
      // 
      this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextItem.Caption = "Item";
      this.TextItem.CFLButtonEnabled = true;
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
      this.TextItem.CFLClick += new System.EventHandler(this.TextItem_CFLClick);
      this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
      // 
      // TextWarehouse
      // 
      this.TextWarehouse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextWarehouse.Caption = "Warehouse";
      this.TextWarehouse.CFLButtonEnabled = true;
      this.TextWarehouse.ForeColor = System.Drawing.Color.Black;
      this.TextWarehouse.LabelWidthPercent = 30;
      this.TextWarehouse.Location = new System.Drawing.Point(3, 3);
      this.TextWarehouse.MaxLength = 32767;
      this.TextWarehouse.MultiLine = false;
      this.TextWarehouse.Name = "TextWarehouse";
      this.TextWarehouse.PasswordChar = '\0';
      this.TextWarehouse.ReadOnly = false;
      this.TextWarehouse.Size = new System.Drawing.Size(234, 21);
      this.TextWarehouse.TabIndex = 0;
      this.TextWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.TextWarehouse.TranslateCaption = true;
      this.TextWarehouse.CFLClick += new System.EventHandler(this.TextWarehouse_CFLClick);
      this.TextWarehouse.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWarehouse_TextBoxValidating);
      // 
      // TextAccount
      // 
      this.TextAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextAccount.Caption = "AccountNumberShort";
      this.TextAccount.CFLButtonEnabled = false;
      this.TextAccount.ForeColor = System.Drawing.Color.Black;
      this.TextAccount.LabelWidthPercent = 0;
      this.TextAccount.Location = new System.Drawing.Point(153, 49);
      this.TextAccount.Name = "TextAccount";
      this.TextAccount.Size = new System.Drawing.Size(84, 21);
      this.TextAccount.TabIndex = 3;
      this.TextAccount.TabStop = false;
      this.TextAccount.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.TextAccount.TranslateCaption = true;
      // 
      // GoodsIssueLinesScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Caption = "GoodsIssue";
      this.Controls.Add(this.TextAccount);
      this.Controls.Add(this.TextWarehouse);
      this.Controls.Add(this.ButtonUpdate);
      this.Controls.Add(this.ButtonAdd);
      this.Controls.Add(this.TextQuantity);
      this.Controls.Add(this.TextUoM);
      this.Controls.Add(this.TextPrice);
      this.Controls.Add(this.ScrollBarDataRepeater);
      this.Controls.Add(this.PanelDataRepeater);
      this.Controls.Add(this.DataRepeater);
      this.Controls.Add(this.TextItem);
      this.Name = "GoodsIssueLinesScreen";
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateGoodsIssueLinesScreen_Paint);
      this.Controls.SetChildIndex(this.TextItem, 0);
      this.Controls.SetChildIndex(this.DataRepeater, 0);
      this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
      this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
      this.Controls.SetChildIndex(this.TextPrice, 0);
      this.Controls.SetChildIndex(this.TextUoM, 0);
      this.Controls.SetChildIndex(this.TextQuantity, 0);
      this.Controls.SetChildIndex(this.ButtonAdd, 0);
      this.Controls.SetChildIndex(this.ButtonUpdate, 0);
      this.Controls.SetChildIndex(this.TextWarehouse, 0);
      this.Controls.SetChildIndex(this.TextAccount, 0);
      this.PanelDataRepeater.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
    private System.Windows.Forms.Panel PanelDataRepeater;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantity;
    private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextPrice;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementWarehouse;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextWarehouse;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextAccount;
  }
}
