namespace TalviVel.Screens
{
  partial class PackingQuantitiesScreen
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterMulti DataRepeater;
    private System.Windows.Forms.Panel PanelDataRepeater;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItemCode;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementUnit;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementPreparedForPacking;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityInPackage;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityTotal;
    private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextPackage;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPackSelected;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDummy;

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
      this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterMulti();
      this.PanelDataRepeater = new System.Windows.Forms.Panel();
      this.ValueElementItemCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ValueElementUnit = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ValueElementPreparedForPacking = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ValueElementQuantityInPackage = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ValueElementQuantityTotal = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
      this.TextPackage = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
      this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
      this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.ButtonPackSelected = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.ButtonDummy = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.PanelDataRepeater.SuspendLayout();
      this.SuspendLayout();
      // 
      // ScrollBarDataRepeater
      // 
      this.ScrollBarDataRepeater.LargeChange = 1;
      this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
      this.ScrollBarDataRepeater.Maximum = 0;
      this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
      this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 142);
      this.ScrollBarDataRepeater.TabIndex = 11;
      // 
      // PanelDataRepeater
      // 
      this.PanelDataRepeater.Controls.Add(this.ValueElementItemCode);
      this.PanelDataRepeater.Controls.Add(this.ValueElementUnit);
      this.PanelDataRepeater.Controls.Add(this.ValueElementPreparedForPacking);
      this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityInPackage);
      this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityTotal);
      this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
      this.PanelDataRepeater.Name = "PanelDataRepeater";
      this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
      this.PanelDataRepeater.Visible = false;
      // 
      // ValueElementItemCode
      // 
      this.ValueElementItemCode.DataField = "ItemCode";
      this.ValueElementItemCode.Location = new System.Drawing.Point(3, 3);
      this.ValueElementItemCode.Name = "ValueElementItemCode";
      this.ValueElementItemCode.Size = new System.Drawing.Size(150, 15);
      this.ValueElementItemCode.TabIndex = 12;
      this.ValueElementItemCode.TabStop = false;
      this.ValueElementItemCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.ValueElementItemCode.UoM = "a";
      // 
      // ValueElementUnit
      // 
      this.ValueElementUnit.DataField = "Unit";
      this.ValueElementUnit.Location = new System.Drawing.Point(154, 3);
      this.ValueElementUnit.Name = "ValueElementUnit";
      this.ValueElementUnit.Size = new System.Drawing.Size(62, 15);
      this.ValueElementUnit.TabIndex = 13;
      this.ValueElementUnit.TabStop = false;
      this.ValueElementUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ValueElementUnit.UoM = "a";
      // 
      // ValueElementPreparedForPacking
      // 
      this.ValueElementPreparedForPacking.DataField = "PreparedForPacking";
      this.ValueElementPreparedForPacking.Location = new System.Drawing.Point(3, 20);
      this.ValueElementPreparedForPacking.Name = "ValueElementPreparedForPacking";
      this.ValueElementPreparedForPacking.Size = new System.Drawing.Size(70, 15);
      this.ValueElementPreparedForPacking.TabIndex = 14;
      this.ValueElementPreparedForPacking.TabStop = false;
      this.ValueElementPreparedForPacking.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.ValueElementPreparedForPacking.UoM = "a";
      this.ValueElementPreparedForPacking.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Quantity;
      // 
      // ValueElementQuantityInPackage
      // 
      this.ValueElementQuantityInPackage.DataField = "QuantityInPackage";
      this.ValueElementQuantityInPackage.Location = new System.Drawing.Point(74, 20);
      this.ValueElementQuantityInPackage.Name = "ValueElementQuantityInPackage";
      this.ValueElementQuantityInPackage.Size = new System.Drawing.Size(70, 15);
      this.ValueElementQuantityInPackage.TabIndex = 15;
      this.ValueElementQuantityInPackage.TabStop = false;
      this.ValueElementQuantityInPackage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ValueElementQuantityInPackage.UoM = "a";
      this.ValueElementQuantityInPackage.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Quantity;
      // 
      // ValueElementQuantityTotal
      // 
      this.ValueElementQuantityTotal.DataField = "QuantityTotal";
      this.ValueElementQuantityTotal.Location = new System.Drawing.Point(146, 20);
      this.ValueElementQuantityTotal.Name = "ValueElementQuantityTotal";
      this.ValueElementQuantityTotal.Size = new System.Drawing.Size(70, 15);
      this.ValueElementQuantityTotal.TabIndex = 16;
      this.ValueElementQuantityTotal.TabStop = false;
      this.ValueElementQuantityTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ValueElementQuantityTotal.UoM = "a";
      this.ValueElementQuantityTotal.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Quantity;
      // 
      // DataRepeater
      // 
      this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
      this.DataRepeater.ForeColor = System.Drawing.Color.Black;
      this.DataRepeater.Location = new System.Drawing.Point(2, 96);
      this.DataRepeater.Name = "DataRepeater";
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
      this.DataRepeater.Size = new System.Drawing.Size(220, 142);
      this.DataRepeater.TabIndex = 10;
      this.DataRepeater.TabStop = false;
      this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
      // 
      // TextPackage
      // 
      this.TextPackage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextPackage.Caption = "Package";
      this.TextPackage.CFLButtonEnabled = false;
      this.TextPackage.ForeColor = System.Drawing.Color.Black;
      this.TextPackage.LabelWidthPercent = 30;
      this.TextPackage.Location = new System.Drawing.Point(3, 3);
      this.TextPackage.Name = "TextPackage";
      this.TextPackage.Size = new System.Drawing.Size(234, 21);
      this.TextPackage.TabIndex = 0;
      this.TextPackage.TabStop = false;
      this.TextPackage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.TextPackage.TranslateCaption = true;
      // 
      // TextItem
      // 
      this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextItem.Caption = "Item";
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
      this.TextUoM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
      // ButtonPackSelected
      // 
      this.ButtonPackSelected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
      this.ButtonPackSelected.ForeColor = System.Drawing.Color.White;
      this.ButtonPackSelected.IsAccessible = false;
      this.ButtonPackSelected.Location = new System.Drawing.Point(147, 240);
      this.ButtonPackSelected.Name = "ButtonPackSelected";
      this.ButtonPackSelected.Size = new System.Drawing.Size(90, 25);
      this.ButtonPackSelected.TabIndex = 17;
      this.ButtonPackSelected.TabStop = false;
      this.ButtonPackSelected.Text = "PackSelected";
      this.ButtonPackSelected.TranslateText = true;
      this.ButtonPackSelected.Click += new System.EventHandler(this.ButtonPackSelected_Click);
      // 
      // ButtonDummy
      // 
      this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
      this.ButtonDummy.IsAccessible = false;
      this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
      this.ButtonDummy.Name = "ButtonDummy";
      this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
      this.ButtonDummy.TabIndex = 6;
      this.ButtonDummy.TranslateText = true;
      this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
      // 
      // PackingQuantitiesScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Caption = "Packing";
      this.Controls.Add(this.ButtonPackSelected);
      this.Controls.Add(this.ButtonDummy);
      this.Controls.Add(this.ButtonUpdate);
      this.Controls.Add(this.ButtonAdd);
      this.Controls.Add(this.TextQuantity);
      this.Controls.Add(this.TextUoM);
      this.Controls.Add(this.TextItem);
      this.Controls.Add(this.TextPackage);
      this.Controls.Add(this.ScrollBarDataRepeater);
      this.Controls.Add(this.PanelDataRepeater);
      this.Controls.Add(this.DataRepeater);
      this.Name = "PackingQuantitiesScreen";
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.PackingQuantitiesScreen_Paint);
      this.Controls.SetChildIndex(this.DataRepeater, 0);
      this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
      this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
      this.Controls.SetChildIndex(this.TextPackage, 0);
      this.Controls.SetChildIndex(this.TextItem, 0);
      this.Controls.SetChildIndex(this.TextUoM, 0);
      this.Controls.SetChildIndex(this.TextQuantity, 0);
      this.Controls.SetChildIndex(this.ButtonAdd, 0);
      this.Controls.SetChildIndex(this.ButtonUpdate, 0);
      this.Controls.SetChildIndex(this.ButtonDummy, 0);
      this.Controls.SetChildIndex(this.ButtonPackSelected, 0);
      this.PanelDataRepeater.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
