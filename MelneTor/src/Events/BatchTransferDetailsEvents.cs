/*
 * Drives a screen listing the bin-location stock lines picked for transfer against the selected
 * sales document, narrowed to the selected batch when one is set. Activation shows the document
 * and batch headers, then loads the list. Focus changes store the chosen line in the shared
 * AppLogic.SelectedBinLocationStock. Delete removes that line from the transfer list and its
 * matching batch reservation, then recounts the distinct items still selected for the batch and
 * updates the progress shown on the matching batch delivery lines. Done clears the selected batch
 * and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public partial class BatchTransferDetailsEvents : EventsBase
    {
        /// <summary>
        /// Casts the untyped screen held by the base class to this screen's interface.
        /// </summary>
        protected new MelneTor.Screens.IBatchTransferDetailsScreen Screen
        {
            get
            {
                return (MelneTor.Screens.IBatchTransferDetailsScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            if (AppLogic.Me.SelectedSalesDocument != null)
            {
                Screen.SetSalesDocText(AppLogic.Me.SelectedSalesDocument.DocNum, AppLogic.Me.SelectedSalesDocument.CardName);
            }
            if (AppLogic.Me.SelectedBatchNumber != null)
            {
                Screen.SetBatchNumberText(AppLogic.Me.SelectedBatchNumber);
            }
            OnReload();
        }

        public void OnDelete_Click()
        {
            // Deletion needs a non-empty transfer list and a line chosen through
            // OnFocused_Changed.
            if (AppLogic.Me.SelectedBinLocationStockListForTransfer == null ||
                AppLogic.Me.SelectedBinLocationStockListForTransfer.Count == 0 ||
                AppLogic.SelectedBinLocationStock == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            AppLogic.Me.SelectedBinLocationStockListForTransfer.Remove(AppLogic.SelectedBinLocationStock);

            // Drops every reservation that matches the deleted line on batch number, item code and
            // sales order entry.
            AppLogic.Me.ReservedSOBatchNumberList.RemoveAll(w => w.DistNumber == AppLogic.SelectedBinLocationStock.BatchNumber
                                                                 && w.ItemCode == AppLogic.SelectedBinLocationStock.ItemCode
                                                                 && w.BaseDocEntry ==AppLogic.SelectedBinLocationStock.SalesOrderDocEntry);

            // Recounts the distinct item codes still selected for this batch in the current sales
            // document. For example, if batch B had lines for items X, X and Y and one X line is
            // deleted, X and Y remain, so the count is 2 and the delivery lines show "2 / total".
            List<BinLocationStock> selectedBatchStocks = AppLogic.Me.SelectedBinLocationStockListForTransfer.Where(line => line.BatchNumber == AppLogic.SelectedBinLocationStock.BatchNumber && line.SalesOrderDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry).ToList();
            List<string> selectedItemCodes = new List<string>();
            foreach (BinLocationStock stock in selectedBatchStocks)
            {
                if (stock.BatchNumber == AppLogic.SelectedBinLocationStock.BatchNumber && !selectedItemCodes.Contains(stock.ItemCode))
                {
                    selectedItemCodes.Add(stock.ItemCode);
                }
            }

            // Delivery lines are matched on batch number only.
            foreach (BatchDeliveryLine deliveryLine in AppLogic.Me.BatchDeliveryListForTransfer)
            {
                if (deliveryLine.UIBatchNumber == AppLogic.SelectedBinLocationStock.BatchNumber)
                {
                    // A batch stays marked as prepared while at least one of its items still has a
                    // selected line.
                    deliveryLine.UIIsPrepared = (selectedItemCodes.Count > 0);

                    deliveryLine.ItemCountInBatchSelected = selectedItemCodes.Count;
                    deliveryLine.UIItemCountInBatch = deliveryLine.ItemCountInBatchSelected + " / " + deliveryLine.ItemCountInBatchTotal;
                }
            }
            LoadTransferDetailsList();
        }

        public void OnDone_Click()
        {
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.Me.DoReloadForIssue = false;
            Screen.CloseScreen();
        }

        public void OnReload()
        {
            if (AppLogic.Me.SelectedBinLocationStockListForTransfer != null)
            {
                LoadTransferDetailsList();
            }
        }

        /// <summary>
        /// Shows only the selected batch's lines for the current sales document, or all of that
        /// document's lines when no batch is selected. SelectedSalesDocument must be set, because
        /// its DocEntry is read for every line.
        /// </summary>
        public void LoadTransferDetailsList()
        {
            Screen.FillDataRepeater(AppLogic.Me.SelectedBatchNumber != null ? AppLogic.Me.SelectedBinLocationStockListForTransfer.Where(line => line.BatchNumber == AppLogic.Me.SelectedBatchNumber && line.SalesOrderDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry).ToList()
                                                                            : AppLogic.Me.SelectedBinLocationStockListForTransfer.Where(line => line.SalesOrderDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry).ToList()
                                    );
        }

        /// <summary>
        /// The focused line is recorded only while the server connection is alive; otherwise the
        /// previous selection is kept.
        /// </summary>
        public void OnFocused_Changed(BinLocationStock blLine)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            AppLogic.SelectedBinLocationStock = blLine;
        }
    }
}
