/*
 * Lists sales documents under four filter fields and forwards every user action (filter edits,
 * lookup clicks, buttons, menu options, list focus) to the BatchDeliveryEvents logic held in
 * AppLogicEventHandler. That logic drives the screen back through the public methods: it sets
 * paging totals, fills the list, moves focus, clears or sets filter text and shows or hides Post.
 * FillDataRepeater writes display strings onto each document before binding, and the hidden
 * panel's value elements read them by their UI* DataField names. Each accepted filter change
 * resets the repeater's paging.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor.Events;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    public partial class BatchDeliveryScreen : LMSScreenBase, MelneTor.Screens.IBatchDeliveryScreen
    {
        #region constants

        private const int OPTION_CANCEL = 1;

        #endregion

        #region properties

        public BatchDeliveryEvents ScreenEvents
        {
            // Precondition: AppLogicEventHandler must be a BatchDeliveryEvents, otherwise this
            // cast throws InvalidCastException on every handler call below.
            get { return (BatchDeliveryEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.Issue; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // A new array is built on each read; its single entry's ID is the OPTION_CANCEL
                // value that OnOptionClicked matches.
                return new OptionItem[]
				{
					new OptionItem { Caption = L.Cancel, ID = OPTION_CANCEL },
				};
            }
        }

        public int CurrentPageNum
        {
            get { return this.DataRepeater.CurrentPage; }
        }

        #endregion

        #region constructors

        public BatchDeliveryScreen()
            : base()
        {
            InitializeComponent();

            // Both image elements switch from text to an icon driven by a bool property:
            // UIAvailableStocksInWarehouseForLines and UIDetails.
            this.ValueElementAvailableStocksInWarehouseForLines.ValueType = Types.Image;
            this.ValueElementAvailableStocksInWarehouseForLines.ImageType = ImageType.Cross;

            this.ValueElementDetails.ValueType = Types.Image;
            this.ValueElementDetails.ImageType = ImageType.Details;

            // The hidden panel acts as the row template, so any new column must be added to the
            // panel with a DataField matching a UI* property set in FillDataRepeater.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            // A reload raised by the repeater itself takes the same path as the Reload button,
            // passing true.
            this.DataRepeater.ReloadEvent += new EventHandler((sender, e) =>
            {
                this.ScreenEvents.OnReload_Pressed(true);
            });
        }

        #endregion

        #region methods

        public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
        {
            // Both totals come from the logic as they are; nothing here derives pages from the
            // count.
            this.DataRepeater.TotalResultCount = totalResultCount;
            this.DataRepeater.TotalPages = totalPages;
        }

        public void FillDataRepeater(List<SalesDocumentBase> salesDocs)
        {
            if (salesDocs != null)
            {
                foreach (SalesDocumentBase doc in salesDocs)
                {
                    // Example: CardCode "C1" and CardName "North" give "C1 * North", using the
                    // same " * " separator the Customer field is configured with.
                    doc.UICardCode = doc.CardCode + " * " + doc.CardName;

                    // Example: Delivered 2 and LineCountOpen 5 give the DeliveredShort text
                    // followed by ": 2 / 5".
                    doc.UIDelivered = L.DeliveredShort + ": " + doc.Delivered + " / " + doc.LineCountOpen;

                    doc.UIDocDueDate = L.DueDateShort + ": " + Utility.ToUIString(doc.DocDueDate);

                    // No space is inserted between DocNumShort and the number, so the label text
                    // must carry any spacing.
                    doc.UIDocNum = L.SalesOrderVeryShort + " " + L.DocNumShort + doc.DocNum;

                    doc.UILineCount = L.Lines + ": " + doc.LineCountOpen;

                    doc.UIRemarks = L.Remarks + ": " + doc.Remarks;

                    // True shows the cross icon: stock is missing for the lines and the document
                    // has no non-inventory item; a single non-inventory item suppresses the cross.
                    doc.UIAvailableStocksInWarehouseForLines = !doc.AvailableStocksInWarehouseForLines && !doc.HasNonInventoryItem;

                    // Every row gets the same flag, read from the logic once per document.
                    doc.UIDetails = this.ScreenEvents.SalesIssueDetailsExist;
                }
            }

            // A null list is still bound, which empties the repeater.
            this.DataRepeater.DataSource = salesDocs;
        }

        #region event handlers

        private void ButtonPost_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnPost_Pressed();
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnReload_Pressed(true);
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_CANCEL:
                    this.ScreenEvents.OnCancel_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();

            this.ScreenEvents.OnIssue_Pressed();
        }

        private void TextCustomer_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only a true result from the logic resets paging; e.Cancel is never set, so focus is
            // not held on a rejected value.
            if (this.ScreenEvents.OnTextCustomer_Validating(this.TextCustomer.Text))
            {
                this.DataRepeater.ResetPaging();
            }
        }

        private void TextCustomer_CFLClick(object sender, EventArgs e)
        {
            // Unlike typed input, a lookup click resets paging whatever the logic did.
            this.ScreenEvents.OnTextCustomer_CFLClick();

            this.DataRepeater.ResetPaging();
        }

        private void TextDueDate_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.ScreenEvents.OnTextDueDate_Validating(this.TextDueDate.Text))
            {
                this.DataRepeater.ResetPaging();
            }
        }

        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.ScreenEvents.OnTextItem_Validating(this.TextItem.Text))
            {
                this.DataRepeater.ResetPaging();
            }
        }

        private void TextItem_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnTextItem_CFLClick();

            this.DataRepeater.ResetPaging();
        }

        private void TextDocumentNumber_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.ScreenEvents.OnTextDocumentNumber_Validating(this.TextDocumentNumber.Text))
            {
                this.DataRepeater.ResetPaging();
            }
        }

        #endregion

        public void FocusDataRepeater(int index)
        {
            // DataSource must implement ICollection for this cast; an index at or past Count is
            // ignored, e.g. index 3 with 3 rows leaves focus unchanged.
            if (this.DataRepeater.DataSource != null && ((System.Collections.ICollection)this.DataRepeater.DataSource).Count > index)
            {
                this.DataRepeater.FocusedIndex = index;
            }
        }

        public void FocusOnSalesDocNumber()
        {
            this.TextDocumentNumber.Focus();
        }

        public void FocusOnCustomer()
        {
            this.TextCustomer.Focus();
        }

        public void FocusOnDueDate()
        {
            this.TextDueDate.Focus();
        }

        public void FocusOnItem()
        {
            this.TextItem.Focus();
        }

        public void ClearSalesDocNumber()
        {
            this.TextDocumentNumber.Text = string.Empty;
        }

        public void ClearCustomer()
        {
            this.TextCustomer.Text = string.Empty;
        }

        public void ClearDueDate()
        {
            this.TextDueDate.Text = string.Empty;
        }

        public void ClearItem()
        {
            this.TextItem.Text = string.Empty;
        }

        public void SetCustomerText(string customerText)
        {
            this.TextCustomer.Text = customerText;
        }

        public void SetItemText(string itemText)
        {
            this.TextItem.Text = itemText;
        }

        public void HidePostButton()
        {
            this.ButtonPost.Hide();
        }

        public void ShowPostButton()
        {
            this.ButtonPost.Show();
        }

        public void SetDataRepeaterExtraEvent()
        {
            // Each call subscribes another handler, so calling this twice makes one extra event
            // reach the logic twice.
            this.DataRepeater.ExtraEvent += (sender, e) => this.ScreenEvents.OnDataRepeaterExtraEvent();
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // FocusedItem must be a SalesDocumentBase or null; a null item is passed through as
            // null.
            this.ScreenEvents.OnFocused_Changed((SalesDocumentBase)this.DataRepeater.FocusedItem);
        }

        private void BatchDeliveryScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards to the two-argument OnPaint overload, not Control.OnPaint(PaintEventArgs).
            this.OnPaint(sender, e);
        }

        #endregion
    }
}
