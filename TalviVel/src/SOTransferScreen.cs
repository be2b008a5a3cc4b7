using System;
using System.Collections.Generic;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.UI;
using BXMobileLMSData;
using MelneTor.Screens;
using MelneTor.Events;
using System.Windows.Forms;
using System.ComponentModel;
using BXMobileClientFrameworkWM6.Utilities;

namespace TalviVel.Screens
{
    /// <summary>
    /// SOTransferScreen
    /// </summary>
    public partial class SOTransferScreen : LMSScreenBase, ISOTransferScreen
    {
        // option cancel
        private const int OPTION_CANCEL = 1;

        /// <summary>
        /// Gets Handled Screen Events.
        /// </summary>
        public SOTransferEvents ScreenEvents
        {
            // The cast throws if AppLogicEventHandler is another type. If the handler is null,
            // every ScreenEvents call on this screen throws.
            get { return (SOTransferEvents)this.AppLogicEventHandler; }
        }

        public SOTransferScreen(bool isBatchTransfer)
        {
            InitializeComponent();

            // This is set after InitializeComponent. It stays settable later through the public
            // setter.
            IsBatchTransfer = isBatchTransfer;
            // The stock flag is a bool, so this element must render it as a warning image instead
            // of text.
            ValueElementAvailableStocksInWarehouseForLines.ImageType = ImageType.Cross;
            ValueElementAvailableStocksInWarehouseForLines.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Image;

            // PanelDataRepeater is hidden in the designer and is handed to the repeater as its
            // visualizer instead of being shown directly.
            DataRepeater.Visualizer = this.PanelDataRepeater;
            DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            // A reload raised by the repeater goes through the same event, with the same argument,
            // as the Reload button.
            DataRepeater.ReloadEvent += (sender, e) => ScreenEvents.OnReload_Pressed(true);
        }

        /// <summary>
        /// Gets OK text from multilanguage manager.
        /// </summary>
        public override string OKCaption
        {
            get { return VelmeDor.L.Transfer; }
        }

        /// <summary>
        /// Gets Menu Screen Cancel option.
        /// </summary>
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[]
                    {
                        new OptionItem { Caption = VelmeDor.L.Cancel, ID = OPTION_CANCEL },
                    };
            }
        }

        /// <summary>
        /// Sets the total pages.
        /// </summary>
        /// <param name="totalPages"></param>
        public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
        {
            // The result count and the page count come from the same query and are set together.
            DataRepeater.TotalResultCount = totalResultCount;
            DataRepeater.TotalPages = totalPages;
        }

        /// <summary>
        /// Fills the data repeater with the sales orders.
        /// </summary>
        /// <param name="salesOrders">The sales orders.</param>
        public void FillDataRepeater(List<SalesOrder> salesOrders)
        {
            // A null list skips formatting but is still assigned to the repeater below.
            if (salesOrders != null)
            {
                foreach (var salesOrder in salesOrders)
                {
                    // The " * " joiner matches the Separator set on TextCustomer, so the card code
                    // and name read the same way in the list as in the filter box.
                    salesOrder.UICardCode = salesOrder.CardCode + " * " + salesOrder.CardName;
                    // Shows transfer progress as a fraction of open lines; PreparedForTransfer 2
                    // with LineCountOpen 5 gives "<TransferredShort>: 2 / 5".
                    salesOrder.UIPreparedForTransfer = VelmeDor.L.TransferredShort + ": " + salesOrder.PreparedForTransfer + " / " + salesOrder.LineCountOpen;
                    salesOrder.UIDocDueDate = VelmeDor.L.DueDateShort + ": " + Utility.ToUIString(salesOrder.DocDueDate);
                    // DocNumShort and DocNum are joined with no space between them.
                    salesOrder.UIDocNum = VelmeDor.L.SalesOrderVeryShort + " " + VelmeDor.L.DocNumShort + salesOrder.DocNum;
                    salesOrder.UILineCount = VelmeDor.L.Lines + ": " + salesOrder.LineCountOpen;
                    salesOrder.UIRemarks = VelmeDor.L.Remarks + ": " + salesOrder.Remarks;
                    // || binds tighter than ?:, so the flag is true only when neither
                    // AvailableStocksInWarehouseForLines nor HasNonInventoryItem is set. A true
                    // value shows the warning image; an order with a non-inventory item never
                    // shows it.
                    salesOrder.UIAvailableStocksInWarehouseForLines = salesOrder.AvailableStocksInWarehouseForLines
                                        || salesOrder.HasNonInventoryItem ? false : true;
                }
            }
            // The UI fields must be filled before this assignment, because the repeater reads them
            // through the DataField names set on the value elements.
            DataRepeater.DataSource = salesOrders;
        }

        /// <summary>
        /// Handles the Click event of the ButtonPost control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonPost_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPost_Pressed();
        }

        /// <summary>
        /// Handles the Click event of the ButtonReload control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonReload_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed(true);
        }

        /// <summary>
        /// Called when [option clicked].
        /// </summary>
        /// <param name="id">The id of the clicked option.</param>
        public override void OnOptionClicked(int id)
        {
            // The base handler runs before the screen's own option handling. Ids other than
            // OPTION_CANCEL do nothing more here.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed();
                    break;
            }
        }

        /// <summary>
        /// Called when [OK clicked].
        /// </summary>
        public override void OnOKClicked()
        {
            // The OK soft key is labelled Transfer by OKCaption, so OK raises the transfer event
            // after the base handling.
            base.OnOKClicked();
            ScreenEvents.OnTransfer_Pressed();
        }

        /// <summary>
        /// Handles the TextBoxValidating event of the TextCustomer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void TextCustomer_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Paging goes back to the start only when the logic accepts the filter. A rejected
            // value keeps the current page.
            if (ScreenEvents.OnTextCustomer_Validating(TextCustomer.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        /// <summary>
        /// Handles the CFLClick event of the TextCustomer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TextCustomer_CFLClick(object sender, EventArgs e)
        {
            // Unlike validation, a choose-from-list click always resets paging, whatever was
            // picked.
            ScreenEvents.OnTextCustomer_CFLClick();
            DataRepeater.ResetPaging();
        }

        /// <summary>
        /// Handles the TextBoxValidating event of the TextDueDate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void TextDueDate_TextBoxValidating(object sender, CancelEventArgs e)
        {
            if (ScreenEvents.OnTextDueDate_Validating(TextDueDate.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        /// <summary>
        /// Handles the TextBoxValidating event of the TextItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Same rule as the customer filter: reset paging only on an accepted value.
            if (ScreenEvents.OnTextItem_Validating(TextItem.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        /// <summary>
        /// Handles the CFLClick event of the TextItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TextItem_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextItem_CFLClick();
            DataRepeater.ResetPaging();
        }

        /// <summary>
        /// Handles the TextBoxValidating event of the TextDocumentNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void TextDocumentNumber_TextBoxValidating(object sender, CancelEventArgs e)
        {
            if (ScreenEvents.OnTextDocumentNumber_Validating(TextDocumentNumber.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        /// <summary>
        /// Focuses the data repeater.
        /// </summary>
        /// <param name="index">The index.</param>
        public void FocusDataRepeater(int index)
        {
            // The cast expects a source that implements ICollection, as the List set in
            // FillDataRepeater does. An index equal to or past Count is ignored, so a stale index
            // after a shorter reload leaves focus unchanged.
            if (DataRepeater.DataSource != null
                && ((System.Collections.ICollection)DataRepeater.DataSource).Count > index)
            {
                DataRepeater.FocusedIndex = index;
            }
        }

        /// <summary>
        /// Title changes.
        /// </summary>
        /// <param name="caption"></param>
        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        /// <summary>
        /// Set focus on the SalesOrderDocNum.
        /// </summary>
        public void FocusOnSalesOrderDocNum()
        {
            TextDocumentNumber.Focus();
        }

        /// <summary>
        /// Set focus on the Customer.
        /// </summary>
        public void FocusOnCustomer()
        {
            TextCustomer.Focus();
        }

        /// <summary>
        /// Set focus on the DueDate.
        /// </summary>
        public void FocusOnDueDate()
        {
            TextDueDate.Focus();
        }

        /// <summary>
        /// Set focus on the Item.
        /// </summary>
        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        /// <summary>
        /// Clear field SalesOrderDocNum.
        /// </summary>
        public void ClearSalesOrderDocNum()
        {
            TextDocumentNumber.Text = string.Empty;
        }

        /// <summary>
        /// Clear field Customer.
        /// </summary>
        public void ClearCustomer()
        {
            TextCustomer.Text = string.Empty;
        }

        /// <summary>
        /// Clear field DueDate.
        /// </summary>
        public void ClearDueDate()
        {
            TextDueDate.Text = string.Empty;
        }

        /// <summary>
        /// Clear field Item.
        /// </summary>
        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        /// <summary>
        /// Gets Is Batch transfer type.
        /// </summary>
        public bool IsBatchTransfer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the number of current page.
        /// </summary>
        public int CurrentPageNum
        {
            // This follows the repeater's own page, which ResetPaging moves back after a filter
            // change.
            get { return DataRepeater.CurrentPage; }
        }

        /// <summary>
        /// Set text field Customer.
        /// </summary>
        public void SetCustomerText(string customerText)
        {
            this.TextCustomer.Text = customerText;
        }

        /// <summary>
        /// Set text field Item.
        /// </summary>
        public void SetItemText(string itemText)
        {
            this.TextItem.Text = itemText;
        }

        /// <summary>
        /// Hides the Post button;
        /// </summary>
        public void HidePostButton()
        {
            this.ButtonPost.Hide();
        }

        /// <summary>
        /// Shows the Post button;
        /// </summary>
        public void ShowPostButton()
        {
            this.ButtonPost.Show();
        }

        /// <summary>
        /// Handles the FocusedChanged event of the DataRepeater control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused item is passed with as, so the handler gets null when nothing is focused
            // or the item is not a SalesOrder.
            ScreenEvents.OnFocused_Changed(this.DataRepeater.FocusedItem as SalesOrder);
        }

        /// <summary>
        /// Handles the Paint event of the SOTransferScreen control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        private void SOTransferScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
