using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BLServicesBaseInterfaces;
using BxServiceClientLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, BXMobileLMSServices.ILMSServices
    {
        #region Inventory transfers
        /// <summary>
        /// Returns the head code of the first confirmed or to-be-processed transaction line for the
        /// sales order and document type. It returns null when there is none or when the collection
        /// is null.
        /// </summary>
        public string GetHeadCodeForSalesOrder(BLRequestContext request, int baseDocEntry, int docType, bool forSOBatchTransfer, bool forBatchDelivery)
        {
            if (Database.MobileTransactionLines != null)
            {
                var transactionLine = Database.MobileTransactionLines.FirstOrDefault(
                    l => l.BaseDocEntry == baseDocEntry 
                    && (l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.SalesOrder && (l.DocType == VVDocumentType.ToEnum(docType) && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess)))
                );

                if (transactionLine!= null)
                    return transactionLine.HeadCode;
            }

            return null;
        }

        /// <summary>
        /// Same as above, for a delivery return created from a delivery. It returns null when
        /// nothing is found.
        /// </summary>
        public string GetHeadCodeForSalesReturn(BLRequestContext request, int baseDocEntry)
        {                   
            if (Database.MobileTransactionLines != null)
            {
                var transactionLine = Database.MobileTransactionLines.FirstOrDefault(
                    l => l.BaseDocEntry == baseDocEntry
                    && (l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.Delivery && l.DocType == VVDocumentType.VVDocumentTypeEnum.SalesReturn && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
                );

                if (transactionLine != null)
                    return transactionLine.HeadCode;
            }

            return null;
        }

        /// <summary>
        /// Same as above, for a credit memo created from an A/R invoice. It returns null when
        /// nothing is found.
        /// </summary>
        public string  GetHeadCodeForCreditNote(BLRequestContext request, int baseDocEntry)
        {            
            if (Database.MobileTransactionLines != null)
            {
                var transactionLine = Database.MobileTransactionLines.FirstOrDefault(
                    l => l.BaseDocEntry == baseDocEntry
                    && (l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.ARInvoice && l.DocType == VVDocumentType.VVDocumentTypeEnum.CreditNote && (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
                );

                if (transactionLine != null)
                    return transactionLine.HeadCode;
            }

            return null;
        }
        /// <summary>
        /// Matches on bin and item instead of a base document. It returns null when nothing pending
        /// is found.
        /// </summary>
        public string GetHeadCodeForBinLocationStockForTransfer(BLRequestContext request, int binInternalNumber, string itemCode)            
        {
            if (Database.MobileTransactionEntries != null)
            {
                var transactionEntry = Database.MobileTransactionEntries.FirstOrDefault(
                    e => e.BinCodeInternalNumber == binInternalNumber &&  e.ItemCode == itemCode 
                    && (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess)
                );

                if (transactionEntry != null)
                    return transactionEntry.HeadCode;
            }

            return null;
        }
        #endregion
        #region Pick list
        public string GetDocNumber(BLRequestContext request, int docEntry, int docType)
        {
            // Stock transfers have no separate number here, so the entry itself is returned as the
            // number.
            if (docType == VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer))
                return docEntry.ToString();

            switch (VVDocumentType.ToEnum(docType))
            {
                case VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO:
                    if (Database.GoodsReceiptPOs != null)
                        return Database.GoodsReceiptPOs.SingleOrDefault(o => o.DocEntry == docEntry).DocNum.ToString();
                    break;

                case VVDocumentType.VVDocumentTypeEnum.Delivery:
                    if (Database.Deliveries != null)
                        return Database.Deliveries.SingleOrDefault(d => d.DocEntry == docEntry).DocNum.ToString();
                    break;

                // Production orders are keyed by AbsEntry, and the number comes from DocNumber.
                case VVDocumentType.VVDocumentTypeEnum.ProductionOrder:
                    if (Database.ProductionOrders != null)
                        return Database.ProductionOrders.SingleOrDefault(o => o.AbsEntry == docEntry).DocNumber.ToString();
                    break;

                case VVDocumentType.VVDocumentTypeEnum.PurchaseOrder:
                    // Purchase orders and A/P credit memos share PurchaseDocs and differ only by
                    // IsPurchaseOrder.
                    if (Database.PurchaseDocs != null)
                        return Database.PurchaseDocs.SingleOrDefault(o => o.IsPurchaseOrder && o.DocEntry == docEntry).DocNum.ToString();
                    break;

                case VVDocumentType.VVDocumentTypeEnum.SalesOrder:
                    if (Database.SalesOrders != null)
                        return Database.SalesOrders.SingleOrDefault(o => o.DocEntry == docEntry)?.DocNum.ToString();
                    break;

                case VVDocumentType.VVDocumentTypeEnum.ARInvoice:
                    // A/R invoices are looked up first among regular invoices, then among
                    // reserve invoices, then among the posted heads (a credit note asks its number
                    // as an A/R invoice). The result is null when none holds the entry.
                    string docNum = Database.ARInvoices != null ? Database.ARInvoices.SingleOrDefault(o => o.DocEntry == docEntry)?.DocNum.ToString() : null;
                    if (string.IsNullOrEmpty(docNum))
                        docNum = Database.ARReserveInvoices != null ? Database.ARReserveInvoices.SingleOrDefault(o => o.DocEntry == docEntry)?.DocNum.ToString() : null;
                    if (string.IsNullOrEmpty(docNum))
                        docNum = Database.MobileTransactionHeads.FirstOrDefault(h => h.DocEntry == docEntry)?.DocNumber.ToString();
                    return docNum;

                // A posted goods receipt, issue or return, production document or sales return takes its number from its mobile transaction head.
                case VVDocumentType.VVDocumentTypeEnum.SalesReturn:
                case VVDocumentType.VVDocumentTypeEnum.GoodsReceipt:
                case VVDocumentType.VVDocumentTypeEnum.GoodsIssue:
                case VVDocumentType.VVDocumentTypeEnum.GoodsReturn:
                case VVDocumentType.VVDocumentTypeEnum.IssueForProduction:
                case VVDocumentType.VVDocumentTypeEnum.ReturnComponents:
                case VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction:
                    MobileTransactionHead posted = Database.MobileTransactionHeads.FirstOrDefault(h => h.DocEntry == docEntry);
                    return posted == null ? null : posted.DocNumber.ToString();

                case VVDocumentType.VVDocumentTypeEnum.A_P_Credit_Memo:
                    if (Database.PurchaseDocs != null)
                        return Database.PurchaseDocs.SingleOrDefault(o => !o.IsPurchaseOrder && o.DocEntry == docEntry).DocNum.ToString();
                    break;
            }
          
            // Reached for unlisted document types and for any listed type whose collection is
            // null.
            return null;
        }
        /// <summary>
        /// Returns null when no pick list matches or when the collection is null.
        /// </summary>
        public PickList GetPickList(BLRequestContext request, int absEntry)
        {
            if (Database.PickLists == null)
                return null;

            return Database.PickLists.FirstOrDefault(p => p.AbsEntry == absEntry);
        }

        /// <summary>
        /// Returns the stored lines of the pick list with pending device picks merged in. It
        /// returns an empty list when pick lists or lines are absent.
        /// </summary>
        public List<PickListLine> GetPickListLinesWithSBBs(BLRequestContext request, int absEntry, int branchId)
        {
            // get PickListLines 
            if (Database.PickLists == null || Database.PickListLines == null)
                return new List<PickListLine>();

            // get all picking lines for the given absentry
            var lines = Database.PickListLines.Where(l => l.AbsEntry == absEntry).ToList();
            // filter mobile pickings - not synchronized and order by AbsEntry and LineNumber
            var mobilePickingData = Database.MobilePickings
                .Where(p => !p.IsSynchronized)
                .OrderBy(p => p.PickListAbsEntry)
                .ThenBy(p => p.PickListLineNumber)
                .ToList();

            Item item;
            // Item data must be copied onto the picks before merging, because ManageBatchNumbers
            // and ManageSerialNumbers drive the match predicates. Single throws if the item code
            // is missing or appears twice in Items.
            foreach (var picking in mobilePickingData)
            {
                item = Database.Items.Single(i => i.ItemCode == picking.ItemCode);

                picking.ItemName = item.ItemName;
                picking.ManageBatchNumbers = item.ManageBatchNumbers;
                picking.ManageSerialNumbers = item.ManageSerialNumbers;
            }

            foreach (var line in lines)
            {
                MergeMobilePickingDataToPickedQuantities(absEntry, line, mobilePickingData);
            }

            return lines;
        }

        /// <summary>
        /// Adds every unsynchronized, non-failed device pick for this line into the line and its
        /// serial/batch/bin rows. A pick raises PickedQuantity and lowers ReleasedQuantity by the
        /// same amount. For example, released 10 with 3 picked on the device gives picked +3 and
        /// released 7.
        /// </summary>
        private void MergeMobilePickingDataToPickedQuantities(int pickListAbsEntry, PickListLine line, List<MobilePickingParameters> mobilePickingData)
        {
            if (mobilePickingData != null && mobilePickingData.Count > 0)
            {
                //merge these statuses to picking line and line serbatbins - 
                PickListLineSerBatBin sbb; //serbat bin i for origin bin
                bool managesbbi;
                PickListLineSerBatBin targetSbb;
                foreach (var mpparams in mobilePickingData)
                {
                    //merge mobile picking data to pickinglinesserbatbing
                    if (!mpparams.IsFailed)
                    {
                        if (line.SerBatBins != null && line.SerBatBins.Count > 0)
                        {
                            // Reset for each pick. It becomes true only when the fallback lookup
                            // below finds a row. It then decides whether the receiving-side
                            // adjustments change planned and released quantities.
                            managesbbi = false; //this is true, when the same SERBATBIN is now one line which manages only sbbs, but the pickinglines.manageserialnumber is true. in that case pickinglines.plannedquantity also shoul dbe ...
                            //filter mobile pickings by picking line
                            //merge origin picking quantity to origin sbbi:
                            if (mpparams.BinInternalNumber < 0)
                            {
                                // SingleOrDefault throws when more than one row matches, so each
                                // warehouse, line, batch and serial combination must occur at most
                                // once. A row with a null serial number accepts any scanned
                                // serial.
                                sbb = line.SerBatBins.SingleOrDefault(sbb =>
                                        (sbb.BinInternalNumber < 0
                                        && sbb.WarehouseCode == mpparams.WarehouseCode
                                        && pickListAbsEntry == mpparams.PickListAbsEntry
                                        && sbb.LineNumber == mpparams.PickListLineNumber
                                        && line.ItemCode == mpparams.ItemCode)
                                    //line management method is not check as the sbbi can have only one managemethod
                                    && (!mpparams.ManageBatchNumbers || (mpparams.BatchNumber == sbb.BatchNumber))
                                    && (!mpparams.ManageSerialNumbers || mpparams.SerialNumber == sbb.SerialNumber || sbb.SerialNumber == null));

                            }
                            else
                            {
                                //the items managed with bins
                                sbb = line.SerBatBins.SingleOrDefault(sbb =>
                                        (sbb.BinInternalNumber == mpparams.BinInternalNumber
                                        && pickListAbsEntry == mpparams.PickListAbsEntry
                                        && mpparams.RecBinInternalNumber == mpparams.BinInternalNumber
                                        && sbb.LineNumber == mpparams.PickListLineNumber
                                        && line.ItemCode == mpparams.ItemCode)
                                    && (!mpparams.ManageBatchNumbers || (mpparams.BatchNumber == sbb.BatchNumber))
                                    && (!mpparams.ManageSerialNumbers || mpparams.SerialNumber == sbb.SerialNumber || sbb.SerialNumber == null));
                            }

                            if (sbb != null)
                            {
                                // Picked and released move together on both the row and the line,
                                // so their sum stays unchanged. For example, picked 2 and released
                                // 5 with 3 more picked gives picked 5 and released 2.
                                sbb.PickedQuantity += mpparams.PickedQuantity;
                                line.PickedQuantity += mpparams.PickedQuantity;
                                // only if go transfer not trackeing the inner sbbi link for items managed with bins
                                sbb.ReleasedQuantity -= mpparams.PickedQuantity;
                                line.ReleasedQuantity -= mpparams.PickedQuantity;
                            }
                            else
                            {
                                //if barcode of item dont belong to the picking line, then we need to create second line only for PickedQuantity, PlannedQuantit=OpenQuantity
                                //this is done that the PickigLine would not be removed totally, it would be saved to sap
                                //check if item in to the warehouse
                                if (mpparams.BinInternalNumber < 0)
                                {
                                    // For stock without bins this is the same test as the first
                                    // lookup. For bins it drops the receiving-bin condition, so
                                    // picks moved to another bin can still find their source row.
                                    targetSbb = line.SerBatBins.SingleOrDefault(sbb =>
                                            (sbb.BinInternalNumber < 0
                                            && sbb.WarehouseCode == mpparams.WarehouseCode
                                            && pickListAbsEntry == mpparams.PickListAbsEntry
                                            && sbb.LineNumber == mpparams.PickListLineNumber
                                            && line.ItemCode == mpparams.ItemCode)
                                        //line management method is not check as the sbbi can have only one managemethod
                                        && (!mpparams.ManageBatchNumbers || (mpparams.BatchNumber == sbb.BatchNumber))
                                        && (!mpparams.ManageSerialNumbers || mpparams.SerialNumber == sbb.SerialNumber || sbb.SerialNumber == null));

                                }
                                else
                                {
                                    //the items managed with bins
                                    targetSbb = line.SerBatBins.SingleOrDefault(sbb =>
                                            (sbb.BinInternalNumber == mpparams.BinInternalNumber
                                            && pickListAbsEntry == mpparams.PickListAbsEntry
                                            && sbb.LineNumber == mpparams.PickListLineNumber
                                            && line.ItemCode == mpparams.ItemCode)
                                        //line management method is not check as the sbbi can have only one managemethod
                                        && (!mpparams.ManageBatchNumbers || (mpparams.BatchNumber == sbb.BatchNumber))
                                        && (!mpparams.ManageSerialNumbers || mpparams.SerialNumber == sbb.SerialNumber || sbb.SerialNumber == null));
                                }

                                if (targetSbb != null)
                                {
                                    targetSbb.PickedQuantity += mpparams.PickedQuantity;
                                    // Planned grows with picked, so the row's open planned
                                    // quantity stays the same and the line keeps its planned
                                    // total.
                                    targetSbb.PlannedQuantity += mpparams.PickedQuantity; //do not reduce planned Qty - from sbb, or picking line
                                    managesbbi = true;
                                    //do not reduce picking line plannedquantity, the picking would be removed when no plannedquantity exist!!!
                                }
                                else
                                {
                                    //add as new row!
                                    if (mpparams.PickListAbsEntry == pickListAbsEntry && mpparams.PickListLineNumber == line.LineNumber)
                                    {
                                        // A row added here has ReleasedQuantity 0 and
                                        // StatusForOrdering "-1". The check before the target-row
                                        // update skips rows marked this way.
                                        line.SerBatBins.Add(new PickListLineSerBatBin()
                                        {
                                            AbsEntry = mpparams.PickListAbsEntry,
                                            BatchNumber = mpparams.BatchNumber,
                                            BinCode = mpparams.BinCode,
                                            BinInternalNumber = mpparams.BinInternalNumber,
                                            ItemCode = mpparams.ItemCode,
                                            ItemName = mpparams.ItemName,
                                            LineNumber = mpparams.PickListLineNumber,
                                            ManagementMethod = mpparams.ManageBatchNumbers ? VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches : (mpparams.ManageSerialNumbers ? VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers : VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Unknown),
                                            PickedQuantity = mpparams.PickedQuantity,
                                            PlannedQuantity = mpparams.PickedQuantity,
                                            ReleasedQuantity = 0,
                                            SerialNumber = mpparams.SerialNumber,
                                            Status = VVPickStatus.VVPickStatusEnum.Picked,
                                            StatusForOrdering = "-1",
                                            WarehouseCode = mpparams.WarehouseCode
                                        });
                                        line.PickedQuantity += mpparams.PickedQuantity;
                                        line.ReleasedQuantity -= mpparams.PickedQuantity;
                                    }

                                    //do not reduce picking line plannedquantity, the picking would be removed when no plannedquantity exist!!!
                                }
                            }
                            //merge recbin to sbb - increase released qty for recbin
                            if ((mpparams.RecBinInternalNumber != mpparams.BinInternalNumber)
                            || (mpparams.RecBatchNumber != mpparams.BatchNumber)
                            || (mpparams.RecSerialNumber != mpparams.SerialNumber))
                            {
                                // Runs only when the receiving bin, batch or serial differs from
                                // the picked one. This first lookup finds the receiving-side row
                                // by the Rec values and takes the quantity off its planned amount.
                                // Rows without a bin match any receiving bin.
                                targetSbb = line.SerBatBins.SingleOrDefault(sbb =>
                                     (pickListAbsEntry == mpparams.PickListAbsEntry
                                     && sbb.LineNumber == mpparams.PickListLineNumber
                                     && sbb.ItemCode == mpparams.ItemCode)
                                     && ((sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches) || (sbb.BatchNumber == mpparams.RecBatchNumber))
                                     && ((sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers) || (sbb.SerialNumber == mpparams.RecSerialNumber || mpparams.RecSerialNumber == null))
                                     && (sbb.WarehouseCode == line.WarehouseCode)
                                      //bins are not handled, so use only wh stock 
                                     && (sbb.BinInternalNumber < 0 || sbb.BinInternalNumber == mpparams.RecBinInternalNumber)
                                 );

                                if (targetSbb != null)
                                {
                                    targetSbb.PlannedQuantity -= mpparams.PickedQuantity;
                                    // On a serial-managed line, released is changed only when the
                                    // fallback lookup found a row for this pick.
                                    if (!line.ManageSerialNumbers || managesbbi)
                                    {
                                        targetSbb.ReleasedQuantity -= mpparams.PickedQuantity;
                                    }
                                }
                                // Only rows with a non-empty batch number qualify, so the quantity
                                // is given back only to batch rows.
                                targetSbb = line.SerBatBins.SingleOrDefault(sbb =>
                                             (pickListAbsEntry == mpparams.PickListAbsEntry
                                             && sbb.LineNumber == mpparams.PickListLineNumber
                                             && sbb.ItemCode == mpparams.ItemCode)
                                             && ((sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.Batches) || (sbb.BatchNumber == mpparams.BatchNumber))
                                             && ((sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers) || (sbb.SerialNumber == mpparams.SerialNumber))
                                             && (sbb.WarehouseCode == line.WarehouseCode)
                                             //target bins are not handled, so use only wh stock 
                                             && (sbb.BinInternalNumber < 0 || sbb.BinInternalNumber == mpparams.BinInternalNumber)
                                             && (!string.IsNullOrEmpty(sbb.BatchNumber))
                                         );
                                // Skips rows created from device picks in this merge, because
                                // those already carry the picked quantity as planned.
                                if (targetSbb != null && targetSbb.StatusForOrdering != "-1")
                                {
                                    // When the fallback row already had planned raised, raising it
                                    // again here would count the pick twice.
                                    if (!managesbbi)
                                    {
                                        targetSbb.PlannedQuantity += mpparams.PickedQuantity;
                                    }
                                    if (!line.ManageSerialNumbers || managesbbi)
                                    {
                                        targetSbb.ReleasedQuantity += mpparams.PickedQuantity;
                                    }
                                }
                            }
                        }
                        else if (mpparams.PickListAbsEntry == pickListAbsEntry
                            && mpparams.PickListLineNumber == line.LineNumber
                            && mpparams.ItemCode == line.ItemCode
                            && !mpparams.ManageBatchNumbers
                            && !mpparams.ManageSerialNumbers
                            && mpparams.WarehouseCode == line.WarehouseCode
                            && mpparams.BinInternalNumber < 0)
                        {
                            // A line without serial/batch/bin rows takes a pick only on an exact
                            // match of pick list, line, item and warehouse. The pick must also
                            // have no batch, no serial and no bin.
                            line.PickedQuantity += mpparams.PickedQuantity;
                            line.ReleasedQuantity -= mpparams.PickedQuantity;
                        }
                    }
                }
            }

            //if a line contains 100% picked such batch numbers lines, then no more qty is availabe fot this stsock - mark the line percentage - stock sober 0 and not ready for next picking done in SBOSAP cl
            if (line.SerBatBins != null && line.SerBatBins.Count > 0)
            {
                // Any row whose released quantity has fallen to exactly 0 is set to NotPicked. For
                // example, released 3 with 3 picked gives 0. A row going below 0 keeps its status.
                foreach (var sbb in line.SerBatBins)
                {
                    if (sbb.ReleasedQuantity == 0)
                        sbb.Status = VVPickStatus.VVPickStatusEnum.Released;
                }
            }
        }

        /// <summary>
        /// Returns null when the collection is null or no line matches both keys.
        /// </summary>
        public PickListLine GetPickListLine(BLRequestContext request, int absEntry, int lineNumber, int branchId)
        {
            if (Database.PickListLines == null)
                return null;

            return Database.PickListLines.FirstOrDefault(l => l.AbsEntry == absEntry && l.LineNumber == lineNumber);
        }
        #endregion
    }
}
