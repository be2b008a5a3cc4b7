/*
 * Lists purchase documents for a goods receipt or, when the constructor flag is set, a goods
 * return, with filter fields for document number, supplier, due date and item. Every user action
 * goes to the GoodsReceiptPOEvents handler, which is obtained by casting AppLogicEventHandler.
 * That handler then drives the screen through the IGoodsReceiptPOScreen methods: it sets paging
 * totals, passes lists to FillDataRepeater, sets or clears filter text, moves focus and shows or
 * hides buttons. Supplier and item CFL clicks always reset the repeater paging, while a text
 * validation resets it only when the handler returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileLMSData;
using VelmeDor;
using MelneTor.Events;
using MelneTor.Screens;

namespace TalviVel.Screens
{
    public partial class GoodsReceiptPOScreen : LMSScreenBase, IGoodsReceiptPOScreen
    {
        #region Fields
        /// <summary>
        /// ID of the only option item; OnOptionClicked compares against it to raise the cancel
        /// event.
        /// </summary>
        private const int OPTION_CANCEL = 1;

        /// <summary>
        /// Kept so that ShowReceiveButton can restore the same Return or Receive caption the
        /// constructor chose.
        /// </summary>
        private bool myIsGoodsReturn;
        #endregion

        #region Constructor
        public GoodsReceiptPOScreen(bool isGoodsReturn)
        {
            InitializeComponent();

            // The hidden panel holds value elements bound to the UI fields that FillDataRepeater
            // computes, and it is handed to the repeater as its visualizer.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            DataRepeater.ExposeCustomizationDataFields = "DocEntry, DocNum, IsPurchaseOrder";
            // A reload requested by the repeater takes the same path as the Reload button, with
            // the same true argument.
            DataRepeater.ReloadEvent += (sender, e) => ScreenEvents.OnReload_Pressed(true);

            OKCaption = isGoodsReturn == true ? L.Return : L.Receive;

            // Only returns replace the caption and Name; a receipt keeps the designer values.
            if(isGoodsReturn == true)
            {
                Caption = "GoodsReturnShort";
                Name = "GoodsReturnScreen";
            }

            myIsGoodsReturn = isGoodsReturn;
        }
        #endregion

        #region Properties
        public MelneTor.Events.GoodsReceiptPOEvents ScreenEvents
        {
            // Every handler on this screen goes through this cast, so the attached handler must be
            // a GoodsReceiptPOEvents or the cast throws InvalidCastException.
            get { return (GoodsReceiptPOEvents)AppLogicEventHandler; }
        }

	    public override IEnumerable<OptionItem> Options
	    {
		    get
		    {
                return new[] { new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL } };
		    }
	    }


        public int CurrentPageNum
        {
            get
            {
                return DataRepeater.CurrentPage;
            }
        }
        #endregion

        #region Public member functions

        public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
        {
            DataRepeater.TotalResultCount = totalResultCount;
            DataRepeater.TotalPages = totalPages;
        }

        /// <summary>
        /// Writes display strings into each document before binding. A null list skips this loop
        /// but is still assigned as the data source.
        /// </summary>
        public void FillDataRepeater(List<PurchaseDocumentBase> listForDataSource)
        {
            if (listForDataSource != null)
            {
                foreach (PurchaseDocumentBase item in listForDataSource)
                {
                    item.UICardCode = item.CardCode + " * " + item.CardName;
                    item.UIDocDueDate = L.DueDateShort + ": " + Utility.ToUIString(item.DocDueDate);
                    // The flags are checked in order: purchase order, then draft, then goods
                    // return request, and anything else is shown as an AP reserve invoice. For
                    // example, a purchase order with DocNum 42 shows PurchaseOrderVeryShort, a
                    // space, DocNumShort and then 42.
                    item.UIDocNum = (item.IsPurchaseOrder == true ? L.PurchaseOrderVeryShort : 
                        item.IsDraftGRPO == true ? L.DraftDocumentVeryShort :
                        item.IsGoodsReturnRequest == true ? L.GoodsReturnRequestVeryShort : L.APReserveInvoiceVeryShort) +
                        " " + L.DocNumShort + item.DocNum;
                    // Drafts show an empty progress string. Other documents show received over
                    // open lines, e.g. Received 2 and LineCountOpen 5 give "ReceivedShort: 2 / 5".
                    item.UIReceived = (item.IsDraftGRPO == true ? "" :
                        L.ReceivedShort + ": " + item.Received + " / " + item.LineCountOpen);
                    item.UIRemarks = L.Remarks + ": " + item.Comments;
                }
            }
            DataRepeater.DataSource = listForDataSource;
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
            // The base handler runs before the cancel event is raised.
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnReceive_Pressed();
        }

        private void TextDocumentNumber_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paging restarts only when the handler accepts the new filter text.
            if (ScreenEvents.OnTextDocumentNumber_Validating(TextDocumentNumber.Text))
            {
                DataRepeater.ResetPaging();
            }
        }
        private void TextSupplier_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextSupplier_CFLClick();
            // Paging is reset whenever a supplier is picked, with no check of the handler's
            // outcome.
            DataRepeater.ResetPaging();
        }

        private void TextSupplier_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ScreenEvents.OnTextSupplier_Validating(TextSupplier.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        private void TextItem_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextItem_CFLClick();
            DataRepeater.ResetPaging();
        }

        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ScreenEvents.OnTextItem_Validating(TextItem.Text))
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
       
        #endregion

        #region IGoodsReceiptPOScreen Members
        public void FocusDataRepeater(int index)
        {
            // Focus changes only when data is bound and index is below Count; otherwise the
            // current focus stays.
            if ((DataRepeater.DataSource != null) && (DataRepeater.DataSource.Count > index))
                DataRepeater.FocusedIndex = index;
        }

        public void SetItemText(string itemText)
        {
            TextItem.Text = itemText;
        }

        public void SetSupplierText(string supplierText)
        {
            TextSupplier.Text = supplierText;
        }
        
        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnSupplier()
        {
            TextSupplier.Focus();
        }

        public void FocusOnPurchaseDocNumber()
        {
            TextDocumentNumber.Focus();
        }

        public void FocusOnDueDate()
        {
            TextDueDate.Focus();
        }
        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }
        public void ClearSupplier()
        {
            TextSupplier.Text = string.Empty;
        }
        public void ClearPurchaseDocNumber()
        {
            TextDocumentNumber.Text = string.Empty;
        }
        public void ClearDueDate()
        {
            TextDueDate.Text = string.Empty;
        }
        public void HidePostButton()
        {
            ButtonPost.Hide();
        }

        public void ShowPostButton()
        {
            ButtonPost.Show();
        }

        public List<PurchaseDocumentBase> GetDisplayedPurchaseDocuments()
        {            
            // An empty or unbound repeater yields null, not an empty list. The cast relies on the
            // source being the List<PurchaseDocumentBase> that FillDataRepeater assigned.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count >= 1)
            {
                return (List<PurchaseDocumentBase>)DataRepeater.DataSource;
            }       
            return null;
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // Reports the newly focused row to the handler as a PurchaseDocumentBase.
            ScreenEvents.OnFocused_Changed((PurchaseDocumentBase)DataRepeater.FocusedItem);
        }

        #endregion

        #region Paint events
        private void GoodsReceiptPOScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
        #endregion

        public void HideReceiveButton()
        {
            // Blanking both the screen caption and the menu OK text, then refreshing, removes the
            // receive action. ShowReceiveButton restores it using the caption chosen from
            // myIsGoodsReturn.
            OKCaption = string.Empty;
            MainForm.SetMenuOKText(string.Empty);
            MainForm.RefreshScreen(this);
        }

        public void ShowReceiveButton()
        {
            OKCaption = myIsGoodsReturn == true ? L.Return : L.Receive;
            MainForm.SetMenuOKText(myIsGoodsReturn == true ? L.Return : L.Receive);
            MainForm.RefreshScreen(this);
        }
    }
}
