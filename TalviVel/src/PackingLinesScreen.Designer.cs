namespace TalviVel.Screens
{
  partial class PackingLinesScreen
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
    private System.Windows.Forms.Panel PanelDataRepeater;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementPackageLineCount;
    private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementPackageNum;
    private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextDeliveryDocNum;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextSalesOrderNum;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonNewPackage;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextPackageNum;
    private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextCustomer;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDummy;
    private BXMobileClientFrameworkWM6.Controls.BXButton ButtonClearPackage;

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
      this.ValueElementPackageLineCount = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ValueElementPackageNum = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
      this.ButtonNewPackage = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.TextSalesOrderNum = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.TextDeliveryDocNum = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
      this.TextPackageNum = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
      this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
      this.ButtonDummy = new BXMobileClientFrameworkWM6.Controls.BXButton();
      this.ButtonClearPackage = new BXMobileClientFrameworkWM6.Controls.BXButton();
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
      this.PanelDataRepeater.Controls.Add(this.ValueElementPackageLineCount);
      this.PanelDataRepeater.Controls.Add(this.ValueElementPackageNum);
      this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
      this.PanelDataRepeater.Name = "PanelDataRepeater";
      this.PanelDataRepeater.Size = new System.Drawing.Size(219, 28);
      this.PanelDataRepeater.Visible = false;
      // 
      // ValueElementPackageLineCount
      // 
      this.ValueElementPackageLineCount.DataField = "UIPackageLineCount";
      this.ValueElementPackageLineCount.Location = new System.Drawing.Point(131, 7);
      this.ValueElementPackageLineCount.Name = "ValueElementPackageLineCount";
      this.ValueElementPackageLineCount.Size = new System.Drawing.Size(85, 15);
      this.ValueElementPackageLineCount.TabIndex = 13;
      this.ValueElementPackageLineCount.TabStop = false;
      this.ValueElementPackageLineCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ValueElementPackageLineCount.UoM = "a";
      // 
      // ValueElementPackageNum
      // 
      this.ValueElementPackageNum.DataField = "UIPackageNum";
      this.ValueElementPackageNum.Location = new System.Drawing.Point(3, 7);
      this.ValueElementPackageNum.Name = "ValueElementPackageNum";
      this.ValueElementPackageNum.Size = new System.Drawing.Size(127, 15);
      this.ValueElementPackageNum.TabIndex = 12;
      this.ValueElementPackageNum.TabStop = false;
      this.ValueElementPackageNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.ValueElementPackageNum.UoM = "a";
      // 
      // ButtonNewPackage
      // 
      this.ButtonNewPackage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
      this.ButtonNewPackage.ForeColor = System.Drawing.Color.White;
      this.ButtonNewPackage.IsAccessible = false;
      this.ButtonNewPackage.Location = new System.Drawing.Point(197, 72);
      this.ButtonNewPackage.Name = "ButtonNewPackage";
      this.ButtonNewPackage.Size = new System.Drawing.Size(40, 21);
      this.ButtonNewPackage.TabIndex = 4;
      this.ButtonNewPackage.TabStop = false;
      this.ButtonNewPackage.Text = "New";
      this.ButtonNewPackage.TranslateText = true;
      this.ButtonNewPackage.Click += new System.EventHandler(this.ButtonNewPackage_Click);
      // 
      // TextSalesOrderNum
      // 
      this.TextSalesOrderNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextSalesOrderNum.Caption = "SalesOrder";
      this.TextSalesOrderNum.CFLButtonEnabled = false;
      this.TextSalesOrderNum.ForeColor = System.Drawing.Color.Black;
      this.TextSalesOrderNum.LabelWidthPercent = 30;
      this.TextSalesOrderNum.Location = new System.Drawing.Point(3, 49);
      this.TextSalesOrderNum.Name = "TextSalesOrderNum";
      this.TextSalesOrderNum.Size = new System.Drawing.Size(234, 21);
      this.TextSalesOrderNum.TabIndex = 2;
      this.TextSalesOrderNum.TabStop = false;
      this.TextSalesOrderNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.TextSalesOrderNum.TranslateCaption = true;
      // 
      // TextDeliveryDocNum
      // 
      this.TextDeliveryDocNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextDeliveryDocNum.Caption = "Delivery";
      this.TextDeliveryDocNum.CFLButtonEnabled = false;
      this.TextDeliveryDocNum.ForeColor = System.Drawing.Color.Black;
      this.TextDeliveryDocNum.LabelWidthPercent = 30;
      this.TextDeliveryDocNum.Location = new System.Drawing.Point(3, 3);
      this.TextDeliveryDocNum.Name = "TextDeliveryDocNum";
      this.TextDeliveryDocNum.Size = new System.Drawing.Size(234, 21);
      this.TextDeliveryDocNum.TabIndex = 0;
      this.TextDeliveryDocNum.TabStop = false;
      this.TextDeliveryDocNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.TextDeliveryDocNum.TranslateCaption = true;
      // 
      // DataRepeater
      // 
      this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
      this.DataRepeater.FocusedIndex = -1;
      this.DataRepeater.ForeColor = System.Drawing.Color.Black;
      this.DataRepeater.Location = new System.Drawing.Point(2, 96);
      this.DataRepeater.Name = "DataRepeater";
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
      this.DataRepeater.Size = new System.Drawing.Size(220, 142);
      this.DataRepeater.TabIndex = 10;
      this.DataRepeater.TabStop = false;
      this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
      // 
      // TextPackageNum
      // 
      this.TextPackageNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextPackageNum.Caption = "Package";
      this.TextPackageNum.CFLButtonEnabled = false;
      this.TextPackageNum.ForeColor = System.Drawing.Color.Black;
      this.TextPackageNum.LabelWidthPercent = 36;
      this.TextPackageNum.Location = new System.Drawing.Point(3, 72);
      this.TextPackageNum.MaxLength = 32767;
      this.TextPackageNum.MultiLine = false;
      this.TextPackageNum.Name = "TextPackageNum";
      this.TextPackageNum.PasswordChar = '\0';
      this.TextPackageNum.ReadOnly = false;
      this.TextPackageNum.Size = new System.Drawing.Size(195, 21);
      this.TextPackageNum.TabIndex = 3;
      this.TextPackageNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.TextPackageNum.TranslateCaption = true;
      this.TextPackageNum.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextPackageNum_TextBoxValidating);
      // 
      // TextCustomer
      // 
      this.TextCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
      this.TextCustomer.Caption = "Customer";
      this.TextCustomer.CFLButtonEnabled = false;
      this.TextCustomer.ForeColor = System.Drawing.Color.Black;
      this.TextCustomer.LabelWidthPercent = 30;
      this.TextCustomer.Location = new System.Drawing.Point(3, 26);
      this.TextCustomer.Name = "TextCustomer";
      this.TextCustomer.Size = new System.Drawing.Size(234, 21);
      this.TextCustomer.TabIndex = 1;
      this.TextCustomer.TabStop = false;
      this.TextCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.TextCustomer.TranslateCaption = true;
      // 
      // ButtonDummy
      // 
      this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
      this.ButtonDummy.IsAccessible = false;
      this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
      this.ButtonDummy.Name = "ButtonDummy";
      this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
      this.ButtonDummy.TabIndex = 10;
      this.ButtonDummy.TranslateText = true;
      this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
      // 
      // ButtonClearPackage
      // 
      this.ButtonClearPackage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
      this.ButtonClearPackage.ForeColor = System.Drawing.Color.White;
      this.ButtonClearPackage.IsAccessible = false;
      this.ButtonClearPackage.Location = new System.Drawing.Point(147, 240);
      this.ButtonClearPackage.Name = "ButtonClearPackage";
      this.ButtonClearPackage.Size = new System.Drawing.Size(90, 25);
      this.ButtonClearPackage.TabIndex = 17;
      this.ButtonClearPackage.TabStop = false;
      this.ButtonClearPackage.Text = "ClearPackage";
      this.ButtonClearPackage.TranslateText = true;
      this.ButtonClearPackage.Click += new System.EventHandler(this.ButtonClearPackage_Click);
      // 
      // PackingLinesScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Caption = "Packing";
      this.Controls.Add(this.ButtonClearPackage);
      this.Controls.Add(this.ButtonDummy);
      this.Controls.Add(this.TextCustomer);
      this.Controls.Add(this.TextPackageNum);
      this.Controls.Add(this.ButtonNewPackage);
      this.Controls.Add(this.TextSalesOrderNum);
      this.Controls.Add(this.TextDeliveryDocNum);
      this.Controls.Add(this.ScrollBarDataRepeater);
      this.Controls.Add(this.PanelDataRepeater);
      this.Controls.Add(this.DataRepeater);
      this.Name = "PackingLinesScreen";
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.PackingLinesScreen_Paint);
      this.Controls.SetChildIndex(this.DataRepeater, 0);
      this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
      this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
      this.Controls.SetChildIndex(this.TextDeliveryDocNum, 0);
      this.Controls.SetChildIndex(this.TextSalesOrderNum, 0);
      this.Controls.SetChildIndex(this.ButtonNewPackage, 0);
      this.Controls.SetChildIndex(this.TextPackageNum, 0);
      this.Controls.SetChildIndex(this.TextCustomer, 0);
      this.Controls.SetChildIndex(this.ButtonDummy, 0);
      this.Controls.SetChildIndex(this.ButtonClearPackage, 0);
      this.PanelDataRepeater.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
