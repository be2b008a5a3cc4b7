namespace TalviVel.Screens
{
    partial class SalesIssueQuantitiesNormalScreen
    {
        private System.ComponentModel.IContainer components = null;

        #region Designer Created

        protected BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItemScan;

        public MelneTor.Events.SalesIssueQuantitiesNormalEvents ScreenEvents
        {
            get
            {
                return (MelneTor.Events.SalesIssueQuantitiesNormalEvents)this.AppLogicEventHandler;
            }
        }

        public SalesIssueQuantitiesNormalScreen()
        {
            this.InitializeComponent();
            ButtonPrint.Click -= new System.EventHandler(this.OnPrint_Pressed);
        }

        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        public void FocusOnItemScan()
        {
            TextItemScan.Focus();
        }

        public void SetItemScan(BXMobileLMSData.Item item)
        {
            TextItemScan.Text = item == null
                ? string.Empty
                : item.ItemCode + " * " + item.ItemName;
        }

        public void DisableItemScan()
        {
            TextItemScan.Visible = false;

            DataRepeater.Location = new System.Drawing.Point(DataRepeater.Location.X, TextQuantity.Location.Y + 1);
            DataRepeater.Size = new System.Drawing.Size(DataRepeater.Size.Width, DataRepeater.Size.Height + TextItemScan.Size.Height);

            TextQuantity.Location = new System.Drawing.Point(TextQuantity.Location.X, TextUoM.Location.Y);
            ButtonAdd.Location = new System.Drawing.Point(ButtonAdd.Location.X, TextUoM.Location.Y);
            ButtonUpdate.Location = new System.Drawing.Point(ButtonUpdate.Location.X, TextUoM.Location.Y);

            TextUoM.Location = new System.Drawing.Point(TextUoM.Location.X, TextBinLocation.Location.Y);

            TextBinLocation.Location = new System.Drawing.Point(TextBinLocation.Location.X, TextItemScan.Location.Y);
        }

        public void EnableItemScan()
        {
            TextItemScan.Visible = true;
        }

        private void ButtonFindStocks_Click(object sender, System.EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }

        private void TextItemScan_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItemScan.Text);
        }

        private void SalesIssueQuantitiesNormalScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        #endregion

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
            this.TextItemScan = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextBinLocation.Location = new System.Drawing.Point(3, 49);
            this.TextBinLocation.TabIndex = 2;
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.DataRepeater.Location = new System.Drawing.Point(2, 118);
            this.DataRepeater.Size = new System.Drawing.Size(220, 120);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 119);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 118);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 120);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextQuantity.Location = new System.Drawing.Point(2, 95);
            this.TextQuantity.TabIndex = 4;
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 95);
            this.ButtonUpdate.TabIndex = 6;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.TabIndex = 7;
            this.ButtonPrint.Text = "FindStocks";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonFindStocks_Click);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextTotalQuantity.TabIndex = 8;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonAdd.Location = new System.Drawing.Point(157, 95);
            this.ButtonAdd.TabIndex = 5;
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextUoM.Location = new System.Drawing.Point(3, 72);
            this.TextUoM.TabIndex = 3;
            // 
            // TextItemScan
            // 
            this.TextItemScan.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItemScan.Caption = "Item";
            this.TextItemScan.CFLButtonEnabled = false;
            this.TextItemScan.ForeColor = System.Drawing.Color.Black;
            this.TextItemScan.IsRemoveSeparator = true;
            this.TextItemScan.LabelWidthPercent = 30;
            this.TextItemScan.Location = new System.Drawing.Point(3, 26);
            this.TextItemScan.MaxLength = 32767;
            this.TextItemScan.MultiLine = false;
            this.TextItemScan.Name = "TextItemScan";
            this.TextItemScan.PasswordChar = '\0';
            this.TextItemScan.ReadOnly = false;
            this.TextItemScan.Separator = " * ";
            this.TextItemScan.Size = new System.Drawing.Size(234, 21);
            this.TextItemScan.TabIndex = 1;
            this.TextItemScan.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItemScan.TranslateCaption = true;
            this.TextItemScan.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItemScan_TextBoxValidating);
            // 
            // SalesIssueQuantitiesNormalScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SalesOrder";
            this.Controls.Add(this.TextItemScan);
            this.Name = "SalesIssueQuantitiesNormalScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SalesIssueQuantitiesNormalScreen_Paint);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextItemScan, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
