/*
 * Lists production orders one page at a time in a data repeater and passes user actions on to
 * IssueForProductionEvents, which it gets by casting AppLogicEventHandler. The four filter boxes
 * (order number, product, due date, warehouse) hand their text to the event handler. When a
 * validator returns true, or after a choose-from-list click, the repeater's paging is reset so the
 * new result starts on the first page. The event side drives the screen back through the
 * IIssueForProductionScreen members: setting page totals, filling the repeater, moving focus,
 * clearing boxes and showing or hiding the post button. FillDataRepeater writes the display
 * strings onto each order before binding the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileLMSData;
using VelmeDor;
using MelneTor.Events;
using MelneTor.Screens;

namespace TalviVel.Screens
{
    public partial class IssueForProductionScreen : LMSScreenBase, IIssueForProductionScreen
    {
        #region Fields
        /// <summary>
        /// The only option ID this screen offers; OnOptionClicked maps it to the back action.
        /// </summary>
        private const int OPTION_BACK = 1;
        #endregion

        #region Constructor
        public IssueForProductionScreen()
        {
            // The repeater, its panel and its scroll bar are used right after this call, so the
            // wiring below has to follow it.
            InitializeComponent();

            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            // A reload started from the repeater passes true, the same as the reload button does.
            DataRepeater.ReloadEvent += (sender, e) => ScreenEvents.OnReload_Pressed(true);
        }
        #endregion

        #region Properties
        public IssueForProductionEvents ScreenEvents
        {
            // The cast throws InvalidCastException if the handler attached to this screen is not
            // an IssueForProductionEvents.
            get { return (IssueForProductionEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.Issue; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new[] { new OptionItem() { Caption = L.Back, ID = OPTION_BACK } };
            }
        }

        /// <summary>
        /// Exposes the repeater's current page so the event side can load the rows for that page.
        /// </summary>
        public int CurrentPageNum
        {
            get { return DataRepeater.CurrentPage; }
        }
        #endregion

        #region Public member functions
        /// <summary>
        /// Both totals come from the event side: the result count and the page count are set
        /// separately, and the repeater does not derive one from the other here.
        /// </summary>
        public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
        {
            DataRepeater.TotalResultCount = totalResultCount;
            DataRepeater.TotalPages = totalPages;
        }

        /// <summary>
        /// A null list skips the formatting but is still assigned as the DataSource. For example,
        /// an order with ItemNo "A1" and ItemName "Bolt" gets UIProduct "A1 * Bolt", and DocNumber
        /// 1024 gives L.DocNumShort followed by "1024".
        /// </summary>
        public virtual void FillDataRepeater(List<ProductionOrder> productionOrders)
        {
            if (productionOrders != null)
            {
                foreach (ProductionOrder productionOrder in productionOrders)
                {
                    productionOrder.UIProductionOrderNo = L.DocNumShort + productionOrder.DocNumber;
                    productionOrder.UIDueDate = Utility.ToUIString(productionOrder.DueDate);
                    productionOrder.UIWarehouse = L.WarehouseShort + ": " + productionOrder.Warehouse;
                    productionOrder.UIProduct = productionOrder.ItemNo + " * " + productionOrder.ItemName;
                    // The line-details text shows PreparedForIssueManualLineCount after the issued
                    // label.
                    productionOrder.UILineDetails = L.IssuedShort + ": " + productionOrder.PreparedForIssueManualLineCount;
                    productionOrder.UIRemarks = L.Remarks + ": " + productionOrder.Remarks;
                }
            }
            DataRepeater.DataSource = productionOrders;
        }
        #endregion

        #region Event handlers
        private void ButtonPost_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPost_Pressed();
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed(true);
        }

        public override void OnOptionClicked(int id)
        {
            // The base handling runs first, then the ID is matched; any ID other than OPTION_BACK
            // has no further effect here.
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // The OK key issues; its caption comes from OKCaption.
            ScreenEvents.OnIssue_Pressed();
        }

        private void TextProductionOrderNo_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paging is reset only when the validator returns true; when it returns false, the
            // current page is kept.
            if (ScreenEvents.OnTextProductionOrderNumber_Validating(TextProductionOrderNo.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        private void TextProduct_CFLClick(object sender, EventArgs e)
        {
            // A choose-from-list click always resets paging, because no result is returned to
            // check.
            ScreenEvents.OnTextItem_CFLClick();
            DataRepeater.ResetPaging();
        }

        private void TextProduct_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ScreenEvents.OnTextItem_Validating(TextProduct.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        private void TextDueDate_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ScreenEvents.OnTextDueDate_Validating(TextDueDate.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        private void TextWarehouse_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextWarehouse_CFL_Click();
            DataRepeater.ResetPaging();
        }

        private void TextWarehouse_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ScreenEvents.OnTextWarehouse_Validating(TextWarehouse.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused row is cast to ProductionOrder, so the DataSource must hold only
            // production orders.
            ScreenEvents.OnFocused_Changed((ProductionOrder)DataRepeater.FocusedItem);
        }
        #endregion

        #region IIssueForProductionScreen Members
        public void FocusDataRepeater(int index)
        {
            // When there is no data, or the index is at or past the end of the list, the focus
            // stays where it was.
            if ((DataRepeater.DataSource != null) && (DataRepeater.DataSource.Count > index))
                DataRepeater.FocusedIndex = index;
        }

        /// <summary>
        /// Despite the parameter name, the text goes into the product box.
        /// </summary>
        public void SetItemText(string productText)
        {
            TextProduct.Text = productText;
        }

        public void SetWarehouseText(string warehouseText)
        {
            TextWarehouse.Text = warehouseText;
        }

        public void ClearProductionOrderNo()
        {
            TextProductionOrderNo.Text = string.Empty;
        }

        public void ClearProduct()
        {
            TextProduct.Text = string.Empty;
        }

        public void ClearDueDate()
        {
            TextDueDate.Text = string.Empty;
        }

        public void ClearWarehouse()
        {
            TextWarehouse.Text = string.Empty;
        }

        public void FocusOnProductionOrderNo()
        {
            TextProductionOrderNo.Focus();
        }

        public void FocusOnProduct()
        {
            TextProduct.Focus();
        }

        public void FocusOnDueDate()
        {
            TextDueDate.Focus();
        }

        public virtual void HidePostButton()
        {
            ButtonPost.Hide();
        }

        public virtual void ShowPostButton()
        {
            ButtonPost.Show();
        }
        #endregion

        #region Paint events
        private void IssueForProductionScreen_Paint(object sender, PaintEventArgs e)
        {
            // Paint is forwarded to the base class's OnPaint overload that takes sender and args.
            OnPaint(sender, e);
        }
        #endregion
    }
}
