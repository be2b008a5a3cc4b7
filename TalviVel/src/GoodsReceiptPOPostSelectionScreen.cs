/*
 * Lists purchase documents in a multi-select repeater so the user can choose which to post, and
 * hands user actions to the screen's event handler object. FillPurchaseOrders writes display
 * strings onto each document before binding the list, because the designer's value elements read
 * those properties by name. Focus changes in the repeater report the current selection as a typed
 * list. The POI and folio fields start hidden until EnablePOI shows them and moves the list down
 * to make room.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;
using BXMobileLMSData;

namespace TalviVel.Screens
{
    public partial class GoodsReceiptPOPostSelectionScreen : LMSScreenBase, IGoodsReceiptPOPostSelectionScreen
    {
        #region Options

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[]{
                    new OptionItem (){ Caption = L.Cancel, ID = OPTION_CANCEL }};
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if AppLogicEventHandler holds any other type, so
        /// every handler below depends on it.
        /// </summary>
        public GoodsReceiptPOPostSelectionEvents ScreenEvents
        {
            get
            {
                return (GoodsReceiptPOPostSelectionEvents)AppLogicEventHandler;
            }
        }

        private const int OPTION_CANCEL = 1;
        #endregion

        #region Constructor

        public GoodsReceiptPOPostSelectionScreen()
        {
            InitializeComponent();
            // The hidden panel serves as the row template, and its value elements bind to
            // UIDocNum, UICardCode, UIDocDueDate, UIReceived and UIRemarks.
            DataRepeater.Visualizer = this.PanelDataRepeater;
            DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }

        #endregion

        #region General

        public override string OKCaption
        {
            get
            {
                return L.Post;
            }
        }

        #endregion

        #region Screen Elements
        /// <summary>
        /// A null list skips the formatting loop but is still assigned as the data source.
        /// </summary>
        public void FillPurchaseOrders(List<PurchaseDocumentBase> purchaseDocs)
        {
            if (purchaseDocs != null)
            {
                foreach (PurchaseDocumentBase doc in purchaseDocs)
                {
                    doc.UICardCode = doc.CardCode + " * " + doc.CardName;
                    doc.UIDocDueDate = L.DueDateShort + ": " + Utility.ToUIString(doc.DocDueDate);
                    // For a purchase order with DocNum 42 this gives the purchase-order short
                    // label, a space, the doc-number short label and then 42, with no space before
                    // the number.
                    doc.UIDocNum = (doc.IsPurchaseOrder ? L.PurchaseOrderVeryShort : L.APReserveInvoiceVeryShort) + " " + L.DocNumShort + doc.DocNum;
                    // Shows the received count over the open line count, for example "3 / 5".
                    doc.UIReceived = (L.ReceivedShort + ": " + doc.Received + " / " + doc.LineCountOpen);
                    doc.UIRemarks = (L.Remarks + ": " + doc.Comments);
                }
            }
            DataRepeater.DataSource = purchaseDocs;
        }

        public void SelectAllListElements()
        {
            DataRepeater.SelectAll();
        }


        #endregion

        #region Events
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            // Any other ID is ignored here after the base class has handled it.
            switch (id)
            {
                case OPTION_CANCEL: ScreenEvents.OnCancel_Pressed(); break;
            }
        }



        public override void OnOKClicked()
        {
            base.OnOKClicked();
            this.DataRepeater.Focus();
            ScreenEvents.OnPost_Pressed();
        }


        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // A new list is built on every change, so the handler gets an empty list when nothing
            // is selected or SelectedItems is null; a selected item of another type makes the cast
            // throw.
            List<PurchaseDocumentBase> list = new List<PurchaseDocumentBase>();
            if (DataRepeater.SelectedItems != null)
            {
                foreach (object doc in DataRepeater.SelectedItems)
                {
                    list.Add((PurchaseDocumentBase)doc);
                }
            }
            ScreenEvents.OnFocusedChanged(list);
        }

        #endregion

        #region Screen Methods

        public void SetPOI(string value)
        {
            this.POINumber.Text = value;
        }

        public void SetFolioNumberFrom(string value)
        {
            this.FolioNumberFrom.Text = value;
        }

        public void SetFolioNumberTo(string value)
        {
            this.FolioNumberTo.Text = value;
        }

        public void FocusOnPOI()
        {
            this.POINumber.Focus();
        }

        public void FocusOnFolioNumberFrom()
        {
            this.FolioNumberFrom.Focus();
        }
        public void FocusOnFolioNumberTo()
        {
            this.FolioNumberTo.Focus();
        }

        private void POINumber_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The cancel argument is never set, so leaving the field is never blocked; only the
            // text is forwarded.
            ScreenEvents.POINumber_TextBoxValidating(this.POINumber.Text);
        }

        private void FolioNumberFrom_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.FolioNumberFrom_TextBoxValidating(this.FolioNumberFrom.Text);
        }

        private void FolioNumberTo_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.FolioNumberTo_TextBoxValidating(this.FolioNumberTo.Text);
        }

        /// <summary>
        /// The three fields sit at Y 24, 47 and 70 and are 21 pixels high, so the last one ends at
        /// 91, which leaves room above the new Y of 93.
        /// </summary>
        public void EnablePOI()
        {
            this.POINumber.Visible = true;
            this.FolioNumberFrom.Visible = true;
            this.FolioNumberTo.Visible = true;
            
            // move datarepeater down to make room for the POI fields
            this.DataRepeater.Location = new System.Drawing.Point(2, 93);
            // A height of 153 keeps the bottom edge at 246, the same as the designer's 24 + 222.
            this.DataRepeater.Size = new System.Drawing.Size(220, 153);
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 93);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 153);
            
            // Y 94 keeps the panel one pixel below the repeater, matching the designer's 25 versus
            // 24.
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 94);
        }

        #endregion
    }
}
