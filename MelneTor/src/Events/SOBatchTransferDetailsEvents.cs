/*
 * Shows the batch stock transfers chosen for the current sales order line and lets the user remove
 * some. Done keeps the changes; Cancel restores the list as it was on activation. Activation
 * stores a new list holding the same transfer objects. Each reload filters the shared list by
 * item, source warehouse and batch number, fills the display fields and sorts by source bin. Every
 * action except focus tracking needs a live server connection.
 */
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSData;
using MelneTor.Screens;
using VelmeDor;

namespace MelneTor.Events
{
    public partial class SOBatchTransferDetailsEvents : EventsBase
    {
        /// <summary>
        /// Set by OnFocused_Changed and used by Delete.
        /// </summary>
        private BinStockTransferBatch mySelectedBatchTransfer = null;
        private List<BinStockTransferBatch> mySavedTransfers;

        protected new ISOBatchTransferDetailsScreen Screen
        {
            get { return (ISOBatchTransferDetailsScreen)base.Screen; }
            set
            {
                base.Screen = value;
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            // Only the list is copied, not the transfer objects. Cancel therefore undoes removals
            // but not the display fields set during reload.
            mySavedTransfers = new List<BinStockTransferBatch>();
            AppLogic.Me.SelectedBatchStockTransfers.ForEach(t => mySavedTransfers.Add(t));

            if (AppLogic.Me.SelectedSalesOrder != null)
            {
                Screen.SetSalesOrderText(AppLogic.Me.SelectedSalesOrder.DocNum, AppLogic.Me.SelectedSalesOrder.CardName);
            }
            Screen.SetBatchNumberText(AppLogic.Me.SelectedBatchNumber);

            OnReload();
        }

        private void OnReload()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            List<BinStockTransferBatch> transfersList = null;
            if (AppLogic.Me.SelectedBatchStockTransfers != null)
            {
                transfersList = new List<BinStockTransferBatch>();
                foreach (BinStockTransferBatch t in AppLogic.Me.SelectedBatchStockTransfers)
                {
                    // Keeps only transfers for the sales order line's item, warehouse and batch.
                    if (t.ItemCode != AppLogic.Me.SelectedSalesOrderLine.ItemCode) { continue; }
                    if (t.FromWarehouseCode != AppLogic.Me.SelectedSalesOrderLine.WarehouseCode) { continue; }
                    // Batch numbers are compared without regard to case.
                    if (string.Compare(t.BatchNumber, AppLogic.Me.SelectedSalesOrderLine.DistNumber, true) != 0) { continue; }

                    // Shows the source bin, or a warehouse label when the transfer has no bin.
                    t.UIFromBinLocationCode = string.IsNullOrEmpty(t.FromBinLocationCode) ? L.WarehouseShort + ": " + t.FromWarehouseCode
                                                                                           : t.FromBinLocationCode;
                    t.UIItemCode = t.ItemCode + " * " + t.ItemName;
                    t.UIBatchNumber = L.Batch + ": " + t.BatchNumber;
                    t.UIQuantity = t.Quantity.ToString(QuantityFormat) + " " + t.UoM;
                    transfersList.Add(t);
                }

                // Sorts by the raw bin code, so warehouse-only transfers with an empty or null
                // code come first.
                transfersList = transfersList.OrderBy(t => t.FromBinLocationCode).ToList();
            }

            // Passes null when there is no shared list.
            Screen.FillDataRepeater(transfersList);
        }

        public void OnDelete_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (mySelectedBatchTransfer == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            AppLogic.Me.SelectedBatchStockTransfers.Remove(mySelectedBatchTransfer);
            OnReload();
        }

        public void OnDone_Click()
        {
            CloseScreen();
        }

        public void OnCancel_Click()
        {
            // Restores the list saved on activation, undoing removals made on this screen.
            AppLogic.Me.SelectedBatchStockTransfers = mySavedTransfers;
            CloseScreen();
        }

        private void CloseScreen()
        {
            // Without a live connection the screen stays open and the selected batch is kept.
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.Me.SelectedBatchNumber = null;
            Screen.CloseScreen();
        }

        public void OnFocused_Changed(BinStockTransferBatch batchTransfer)
        {
            mySelectedBatchTransfer = batchTransfer;
        }
    }
}
