/*
 * Demo implementation of pick-list delivery posting and employee login. It works directly on the
 * shared in-memory Database collections. PostDeliveriesForPickLists creates deliveries and
 * cascades closure upward: each picked, open pick list entry deducts stock and lowers the sales
 * order line's open quantity, then lines, sales orders and pick lists close once everything
 * beneath them is closed. UpdateSalesOrder changes nothing. GetEmployeeDetailsByPINCode and
 * TryLogin look up employees in Database.Employees.
 */
using BLServicesBaseInterfaces;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using BxServiceClientLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        public List<int> PostDeliveriesForPickLists(BLRequestContext request, List<int> pickListAbsEntries, int empID, bool isReserveInvoice, Dictionary<string, object> userFields, int branchId)
        {
            var deliveryEntries = new List<int>();

            var pickListsForDelivery =
                Database.PickLists.Where(pl => pickListAbsEntries.Contains(pl.AbsEntry)).ToList();

            // An id list that matches no pick list also lands here, because All on an empty list
            // is true, so the caller gets an empty list.
            if (pickListsForDelivery.All(x => x.Status == VVPickStatus.VVPickStatusEnum.Closed))
            {
                return new List<int>();
            }

            foreach (PickList pickList in pickListsForDelivery)
            {
                if (pickList == null)
                    continue;

                foreach (PickListLine line in pickList.Lines)
                {
                    if (line.Status == VVPickStatus.VVPickStatusEnum.Closed)
                        continue;

                    // A line is skipped when every entry has nothing picked and is already closed;
                    // a line with no entries at all is skipped too.
                    if (line.SerBatBins.All(sbb => !((sbb.PickedQuantity > 0) || sbb.Status != VVPickStatus.VVPickStatusEnum.Closed)))
                        continue;

                    // Single throws if the order is missing or its DocEntry appears twice, which
                    // aborts the call after earlier lines have already been posted.
                    var soLine = Database.SalesOrders.Single(so => so.DocEntry == line.OrderEntry);

                    // One delivery is created per qualifying pick list line, not per order.
                    // Numbers continue from the last stored delivery: with none, DocEntry is 1 and
                    // DocNum 500; after DocEntry 3 and DocNum 502, the next is 4 and 503.
                    var delivery = new Delivery()
                    {
                        CardCode = soLine.CardCode,
                        CardName = Database.BusinessPartners.Single(x => x.CardCode == soLine.CardCode).CardName,
                        DocDate = DateTime.Today,
                        DocEntry = Database.Deliveries.Count == 0 ? 1 : Database.Deliveries.Last().DocEntry + 1,
                        DocNum = Database.Deliveries.Count == 0 ? 500 : Database.Deliveries.Last().DocNum + 1,
                        DocStatus = VVDocumentStatus.VVDocumentStatusEnum.Open,
                        Remarks = pickList.Remarks
                    };

                    Database.Deliveries.Add(delivery);

                    deliveryEntries.Add(delivery.DocEntry);

                    var salesOrder = Database.SalesOrders.SingleOrDefault(x => x.DocEntry == line.OrderEntry);

                    foreach (PickListLineSerBatBin sbb in line.SerBatBins)
                    {
                        // Only entries with something picked that are still open change stock and
                        // order quantities.
                        if (sbb.PickedQuantity == 0)
                            continue;

                        if (sbb.Status == VVPickStatus.VVPickStatusEnum.Closed)
                            continue;

                        Item item = Database.Items.Single(i => i.ItemCode == line.ItemCode);

                        // Bin-managed warehouses deduct from the bin stock record that matches the
                        // item's batch, serial or bin. Other warehouses deduct from the warehouse
                        // item total. When no matching record exists, nothing is deducted.
                        if (Database.Warehouses.Single(w => w.WarehouseCode == line.WarehouseCode).BinActivated)
                        {
                            if (item.ManageBatchNumbers)
                            {
                                // Batch records are matched without the bin code, so the picked
                                // bin does not narrow this lookup.
                                BinLocationStockBatch binLocationStockBatch =
                                    Database.BinLocationStocksBatch
                                        .SingleOrDefault(x => x.WarehouseCode == line.WarehouseCode && x.ItemCode == line.ItemCode &&
                                                              x.BatchNumber == sbb.BatchNumber);
                                if (binLocationStockBatch != null)
                                {
                                    binLocationStockBatch.OnHandQuantity =
                                        binLocationStockBatch.OnHandQuantity - sbb.PickedQuantity;
                                }
                            }
                            else if (item.ManageSerialNumbers)
                            {
                                BinLocationStockSerial binLocationStockSerial =
                                    Database.BinLocationStocksSerial
                                        .SingleOrDefault(x => x.WarehouseCode == line.WarehouseCode && x.ItemCode == line.ItemCode &&
                                                              x.SerialNumber == sbb.SerialNumber);
                                if (binLocationStockSerial != null)
                                {
                                    binLocationStockSerial.OnHandQuantity =
                                        binLocationStockSerial.OnHandQuantity - sbb.PickedQuantity;
                                }
                            }
                            else
                            {
                                // Items without batch or serial management are matched on
                                // warehouse, item and the picked bin.
                                BinLocationStockNormal binLocationStockNormal =
                                    Database.BinLocationStocksNormal
                                        .SingleOrDefault(x => x.WarehouseCode == line.WarehouseCode && x.ItemCode == line.ItemCode && x.BinLocationCode == sbb.BinCode);
                                if (binLocationStockNormal != null)
                                {
                                    binLocationStockNormal.OnHandQuantity =
                                        binLocationStockNormal.OnHandQuantity - sbb.PickedQuantity;
                                }
                            }
                        }
                        else
                        {
                            WarehouseItem warehouseItem =
                                Database.WarehouseItems.SingleOrDefault(x => x.WarehouseCode == line.WarehouseCode && x.ItemCode == line.ItemCode);

                            if (warehouseItem != null)
                            {
                                warehouseItem.InStock = warehouseItem.InStock - sbb.PickedQuantity;
                            }
                        }

                        // Matching is by order and item only, so an order with two lines for the
                        // same item makes SingleOrDefault throw.
                        SalesOrderLine currentSoLine = Database.SalesOrderLines.SingleOrDefault(x => x.DocEntry == line.OrderEntry && x.ItemCode == line.ItemCode);

                        // The picked quantity lowers what is open on the order line; the line
                        // closes (and the order's open line count drops once) when none is left.
                        if (currentSoLine != null && currentSoLine.LineStatus != VVLineStatus.VVLineStatusEnum.Closed
                            && (currentSoLine.RemainingOpenQuantity = Math.Max(0, currentSoLine.RemainingOpenQuantity - sbb.PickedQuantity / currentSoLine.ItemsPerUnit)) == 0)
                        {
                            // Example: remaining 2, picked 12, ItemsPerUnit 6 gives 2 - 12 / 6 =
                            // 0, so the line closes. salesOrder comes from the same OrderEntry as
                            // the Single lookup above, so it is present here.
                            salesOrder.LineCountOpen--;
                            currentSoLine.LineStatus = VVLineStatus.VVLineStatusEnum.Closed;
                        }

                        // Closing the entry keeps a later post of the same pick list from
                        // deducting this stock again.
                        sbb.Status = VVPickStatus.VVPickStatusEnum.Closed;
                    }

                    // Entries skipped for a zero picked quantity stay open, so such a line remains
                    // open.
                    if (line.SerBatBins.All(x => x.Status == VVPickStatus.VVPickStatusEnum.Closed))
                    {
                        line.Status = VVPickStatus.VVPickStatusEnum.Closed;
                    }

                    // The order closes only when every one of its lines is closed, including lines
                    // not on this pick list.
                    if (Database.SalesOrderLines.Where(x => x.DocEntry == line.OrderEntry).All(x => x.LineStatus == VVLineStatus.VVLineStatusEnum.Closed))
                    {
                        salesOrder.DocStatus = VVDocumentStatus.VVDocumentStatusEnum.Closed;
                    }
                }

                // This sums the per-line counts as they are stored; nothing in this method updates
                // those per-line counts.
                pickList.SBBLineCountOpen = pickList.Lines.Sum(x => x.SBBLineCountOpen);
                // A pick list closes only when all of its lines are closed.
                if (pickList.Lines.All(x => x.Status == VVPickStatus.VVPickStatusEnum.Closed))
                {
                    pickList.Status = VVPickStatus.VVPickStatusEnum.Closed;
                }
            }

            return deliveryEntries;
        }

        public List<int> UpdateSalesOrder(BLRequestContext request, int docEntry, string updateSourceHeadCode, int empId, Dictionary<string, object> userFields, int branchId)
        {
            // Returns an empty list and leaves the database unchanged.
            return new List<int>();
        }

        public Employee GetEmployeeDetailsByPINCode(BLRequestContext request, string pinCode)
        {
            if (Database.Employees == null) return null;

            // SingleOrDefault throws if two employees share the PIN.
            Employee emp = Database.Employees.SingleOrDefault(e => e.PINCode == pinCode);

            if (emp == null)
            {
                // Falls back to treating the PIN as an employee ID. int.Parse runs for each
                // employee, so a non-numeric or null PIN throws when any employees exist; with an
                // empty list, the result is null.
                emp = Database.Employees.SingleOrDefault(e => e.EmployeeID == int.Parse(pinCode));
            }

            return emp;
        }

        public bool TryLogin(BLRequestContext request, int employeeID, string password)
        {
            if (Database.Employees == null) return false;

            Employee emp = Database.Employees.SingleOrDefault(e => e.EmployeeID == employeeID);

            if (emp == null) return false;

            // String.Compare is case-sensitive, so a password that differs only in letter case
            // fails the login.
            if (String.Compare(password, emp.Password) != 0) return false;

            return true;
        }
    }
}
