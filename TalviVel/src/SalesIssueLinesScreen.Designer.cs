using System;
using System.Linq;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Screens;
using VelmeDor;
using BXMobileClientFrameworkWM6.Utilities;

namespace TalviVel.Screens
{
    public class SalesIssueLinesScreen : LMSScreenBase, ISalesIssueOrderLinesScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementDistNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementLineStatus = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementLineNum = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementAvailableStocksInWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextSalesOrder = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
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
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementDistNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineStatus);
            this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineNum);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
            this.PanelDataRepeater.Controls.Add(this.ValueElementAvailableStocksInWarehouse);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementDistNumber
            // 
            this.ValueElementDistNumber.DataField = "UIDistNumber";
            this.ValueElementDistNumber.Location = new System.Drawing.Point(47, 20);
            this.ValueElementDistNumber.Name = "ValueElementDistNumber";
            this.ValueElementDistNumber.Size = new System.Drawing.Size(169, 15);
            this.ValueElementDistNumber.TabIndex = 21;
            this.ValueElementDistNumber.TabStop = false;
            this.ValueElementDistNumber.Text = "DistNumber";
            this.ValueElementDistNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDistNumber.UoM = "a";
            // 
            // ValueElementLineStatus
            // 
            this.ValueElementLineStatus.DataField = "UILineStatus";
            this.ValueElementLineStatus.Location = new System.Drawing.Point(3, 20);
            this.ValueElementLineStatus.Name = "ValueElementLineStatus";
            this.ValueElementLineStatus.Size = new System.Drawing.Size(43, 15);
            this.ValueElementLineStatus.TabIndex = 14;
            this.ValueElementLineStatus.TabStop = false;
            this.ValueElementLineStatus.Text = "LineStatus";
            this.ValueElementLineStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementLineStatus.UoM = "a";
            // 
            // ValueElementWarehouse
            // 
            this.ValueElementWarehouse.DataField = "UIWarehouse";
            this.ValueElementWarehouse.Location = new System.Drawing.Point(47, 37);
            this.ValueElementWarehouse.Name = "ValueElementWarehouse";
            this.ValueElementWarehouse.Size = new System.Drawing.Size(65, 15);
            this.ValueElementWarehouse.TabIndex = 16;
            this.ValueElementWarehouse.TabStop = false;
            this.ValueElementWarehouse.Text = "Warehouse";
            this.ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementWarehouse.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItemCode";
            this.ValueElementItem.Location = new System.Drawing.Point(47, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(169, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.Text = "DueDate";
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementLineNum
            // 
            this.ValueElementLineNum.DataField = "UILineNumber";
            this.ValueElementLineNum.Location = new System.Drawing.Point(3, 3);
            this.ValueElementLineNum.Name = "ValueElementLineNum";
            this.ValueElementLineNum.Size = new System.Drawing.Size(43, 15);
            this.ValueElementLineNum.TabIndex = 12;
            this.ValueElementLineNum.TabStop = false;
            this.ValueElementLineNum.Text = "LineNumber";
            this.ValueElementLineNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementLineNum.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
            this.ValueElementQuantityDetails.Location = new System.Drawing.Point(113, 37);
            this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            this.ValueElementQuantityDetails.Size = new System.Drawing.Size(103, 15);
            this.ValueElementQuantityDetails.TabIndex = 15;
            this.ValueElementQuantityDetails.TabStop = false;
            this.ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantityDetails.UoM = "a";
            // 
            // ValueElementIsPrepared
            // 
            this.ValueElementIsPrepared.DataField = "UIIsPrepared";
            this.ValueElementIsPrepared.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementIsPrepared.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.ValueElementIsPrepared.Location = new System.Drawing.Point(5, 39);
            this.ValueElementIsPrepared.Name = "ValueElementIsPrepared";
            this.ValueElementIsPrepared.Size = new System.Drawing.Size(11, 11);
            this.ValueElementIsPrepared.TabIndex = 18;
            this.ValueElementIsPrepared.TabStop = false;
            this.ValueElementIsPrepared.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementIsPrepared.UoM = "a";
            // 
            // ValueElementAvailableStocksInWarehouse
            // 
            this.ValueElementAvailableStocksInWarehouse.DataField = "UIAvailableStocksInWarehouse";
            this.ValueElementAvailableStocksInWarehouse.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementAvailableStocksInWarehouse.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.ValueElementAvailableStocksInWarehouse.Location = new System.Drawing.Point(21, 39);
            this.ValueElementAvailableStocksInWarehouse.Name = "ValueElementAvailableStocksInWarehouse";
            this.ValueElementAvailableStocksInWarehouse.Size = new System.Drawing.Size(11, 11);
            this.ValueElementAvailableStocksInWarehouse.TabIndex = 20;
            this.ValueElementAvailableStocksInWarehouse.TabStop = false;
            this.ValueElementAvailableStocksInWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementAvailableStocksInWarehouse.UoM = "";
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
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
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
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
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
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
            this.TextUoM.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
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
            // TextSalesOrder
            // 
            this.TextSalesOrder.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.TextSalesOrder.Caption = "SalesOrder";
            this.TextSalesOrder.CFLButtonEnabled = false;
            this.TextSalesOrder.ForeColor = System.Drawing.Color.Black;
            this.TextSalesOrder.LabelWidthPercent = 30;
            this.TextSalesOrder.Location = new System.Drawing.Point(3, 3);
            this.TextSalesOrder.Name = "TextSalesOrder";
            this.TextSalesOrder.Size = new System.Drawing.Size(234, 21);
            this.TextSalesOrder.TabIndex = 0;
            this.TextSalesOrder.TabStop = false;
            this.TextSalesOrder.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextSalesOrder.TranslateCaption = true;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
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
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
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
            // SalesIssueLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SalesOrder";
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextSalesOrder);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextItem);
            this.Name = "SalesIssueLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SalesIssueLinesScreen_Paint);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextSalesOrder, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineStatus;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineNum;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityDetails;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextSalesOrder;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementWarehouse;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementIsPrepared;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouse;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDistNumber;

        protected const int OPTION_PRINT = 3;

        public MelneTor.Events.SalesIssueLinesEvents ScreenEvents
        {
            get { return (MelneTor.Events.SalesIssueLinesEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get
            {
                return VelmeDor.L.Done;
            }
            set
            {
                base.OKCaption = value;
            }
        }

        public bool PreventFocusChange { get; set; }

        public override bool OptionsEnabled
        {
            get
            {
                return myIsOptionsEnabled;
            }
        }
        public override System.Collections.Generic.IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
        {
            get
            {
                string caption = myIsOptionsEnabled ? VelmeDor.L.Print : string.Empty;

                return new OptionItem[] {
                    new OptionItem(){ Caption = caption, ID = OPTION_PRINT}
                };
            }
        }

        public SalesIssueLinesScreen()
            : base()
        {
            InitializeComponent();
            this.ValueElementAvailableStocksInWarehouse.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Cross;
            this.ValueElementAvailableStocksInWarehouse.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;

            this.ValueElementIsPrepared.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;
            this.ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;

            this.DataRepeater.Visualizer = PanelDataRepeater;
            this.DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        private bool myFirstReload = true;
        protected bool myIsOptionsEnabled = true;

        private void FillDataRepeater(System.Collections.Generic.List<BXMobileLMSData.SalesOrderLineUI> salesOrderLines)
        {
            this.DataRepeater.DataSource = salesOrderLines;
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnButtonDone_Click();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_PRINT:
                    ScreenEvents.OnPrint_Click();
                    break;
            }
        }

        public void FillSalesOrderLines(System.Collections.Generic.List<BXMobileLMSData.SalesOrderLineUI> soLines, bool uomChanged, bool decoded)
        {
            var filteredSoLines = soLines;

            if (!string.IsNullOrEmpty(myItemCodeFilter))
                filteredSoLines = soLines?.Where(soLine => soLine.ItemCode == myItemCodeFilter)?.ToList();

            if (myFirstReload)
            {
                this.FillDataRepeater(filteredSoLines);
                myFirstReload = false;
            }
            else
            {
                var dataSource = (System.Collections.Generic.List<BXMobileLMSData.SalesOrderLineUI>)this.DataRepeater.DataSource;

                if (uomChanged || !BXMobileLMSData.SalesOrderLineUI.AreTheSame(filteredSoLines, dataSource) || MelneTor.AppLogic.DemoMode)
                {
                    this.FillDataRepeater(filteredSoLines);
                    if (!decoded)
                    {
                        this.ClearItem();
                        this.SetQuantity(0m);
                    }
                }
            }
        }

        private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
        }

        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ScreenEvents.OnTextItem_Validating(this.TextItem.Text);
        }

        public void FocusOnItem()
        {
            this.TextItem.Focus();
        }

        public void FocusOnQuantity()
        {
            this.TextQuantity.Focus();
        }

        public void ClearItem()
        {
            this.TextItem.Text = string.Empty;
        }
        public void SetItemText(string itemText)
        {
            this.TextItem.Text = itemText;
        }

        public void SetSalesOrderText(string salesOrder)
        {
            this.TextSalesOrder.Text = salesOrder;
        }
        /// <summary>
        /// Resets the selection and ItemCode filter and reloads the sales order lines list if there was an active ItemCode filter.
        /// </summary>
        public void ClearFilter()
        {
            var reload = !string.IsNullOrEmpty(myItemCodeFilter);

            myItemCodeFilter = string.Empty;

            if (reload)
                ScreenEvents.OnReload();

            ClearItem();
        }

        public void SetQuantity(decimal quantity)
        {
            if (quantity == 0.0M)
                this.TextQuantity.Text = string.Empty;
            else
                this.TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
        }

        public void SetUoMText(string uomName)
        {
            this.TextUoM.Text = uomName;
        }

        public void DisablePrintButton()
        {
            this.myIsOptionsEnabled = false;
            this.MainForm.SetMenuOptionsEnabled(false);
            this.MainForm.SetMenuOptionsText(string.Empty);
            this.MainForm.RefreshScreen(this);
        }

        public void EnablePrintButton()
        {
            this.myIsOptionsEnabled = true;
            this.MainForm.SetMenuOptionsEnabled(true);
            this.MainForm.SetMenuOptionsText(VelmeDor.L.Print);
            this.MainForm.RefreshScreen(this);
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        private string myItemCodeFilter;
        /// <summary>
        /// Focuses the first sales order line with the input ItemCode.
        /// If more than one line has that ItemCode, the ItemCode filter is set and the filtered lines reloaded.
        /// </summary>
        /// <param name="itemCodeFilter"></param>
        /// <param name="salesOrderLines"></param>
        public void SelectOrFilterByItemCode(string itemCodeFilter, System.Collections.Generic.List<BXMobileLMSData.SalesOrderLineUI> salesOrderLines)
        {
            this.FillDataRepeater(salesOrderLines);

            if (salesOrderLines == null)
                return;

            var itemFound = false;

            for (int i = 0; i < salesOrderLines.Count; i++)
            {
                if (salesOrderLines[i].ItemCode == itemCodeFilter)
                {
                    if (!itemFound)
                    {
                        DataRepeater.FocusedIndex = i;

                        itemFound = true;
                    }
                    else
                    {
                        myItemCodeFilter = itemCodeFilter;
                        ScreenEvents.OnReload();

                        if (!string.IsNullOrEmpty(myItemCodeFilter) && DataRepeater.DataSource != null)
                        {
                            var lines = DataRepeater.DataSource as System.Collections.Generic.List<BXMobileLMSData.SalesOrderLineUI>;
                            var index = lines.FindIndex(l => l.ItemCode == myItemCodeFilter && (l.RemainingOpenQuantity.ToString(this.ScreenEvents.QuantityFormat) != l.Delivered.ToString(this.ScreenEvents.QuantityFormat))); //show partially prepared records too
                            DataRepeater.FocusedIndex = index >= 0 ? index : 0;
                        }
                    }
                }
            }
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnUoM_CFL_Click();
        }

        public int TryGetDataRepeaterFocusedLineNumber()
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
                return (this.DataRepeater.DataSource[DataRepeater.FocusedIndex] as BXMobileLMSData.SalesOrderLineUI).LineNumber;

            return int.MinValue;
        }

        public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
        {
            if (lineNumber < 0)
                return;

            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                var lines = DataRepeater.DataSource as System.Collections.Generic.List<BXMobileLMSData.SalesOrderLineUI>;
                var index = lines.FindIndex(line => line.LineNumber == lineNumber);

                if (DataRepeater.FocusedIndex != index)
                    DataRepeater.FocusedIndex = index;
            }
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            this.ScreenEvents.OnFocused_Changed((BXMobileLMSData.SalesOrderLineUI)this.DataRepeater.FocusedItem);

            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex == -1)
                DataRepeater.FocusedIndex = 0;
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            if ((e as KeyPressEventArgs).KeyChar == (int)System.Windows.Forms.Keys.Enter)
            {
                (e as KeyPressEventArgs).Handled = true;
                ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
                if (this.ValidateQuantityInnerTextBox(this.TextQuantity))
                {
                    this.ButtonAdd.CustomClick();
                }
            }
        }

        private void SalesIssueLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
