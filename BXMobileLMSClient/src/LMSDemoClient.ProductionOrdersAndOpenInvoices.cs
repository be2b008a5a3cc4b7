/*
 * Answers production-order, open AR invoice, open delivery and screen-customization queries for
 * the demo client by filtering the in-memory demo database with LINQ, and adds mostly static
 * predicates and selectors over pick lists, picking parameters, transaction entries and order
 * lines. Across the query methods, a document number below 1, an empty code and a due date at or
 * before Util.NULL_Date each mean "don't filter on this". Manual production order lines and
 * purchase order lines get their Item and ItemName filled in through GetItem before being handed
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BxServiceClientLib;
using BLServicesBaseInterfaces;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        /// <summary>
        /// Static, so one value is shared by every client instance in the process.
        /// </summary>
        public static string TheDeviceIDManualFallback = null;
        public static bool TheDeviceIDForcedOverride = false;

        /// <summary>
        /// Returns production orders that pass all the given filters, sorted by DocNumber
        /// ascending. For example, docNumber 0, empty warehouseCode and productCode, and forReturn
        /// true return every order with at least one line whose IssuedQuantity is above zero.
        /// </summary>
        public List<ProductionOrder> GetReleasedProductionOrders(BLRequestContext request, int docNumber, DateTime dueDate, string productCode, string warehouseCode, bool forReturn, bool loadLines, int branchId, bool forReceipt, bool forByProducts)
        {
            // An absent order list gives an empty result instead of a null-reference failure in
            // the query.
            if (Database.ProductionOrders == null)
            {
                return new List<ProductionOrder>();
            }
            // Lines are joined to their order through DocAbsEntry == AbsEntry, and each line
            // condition is checked on its own. So the warehouse match and the product match may
            // come from different lines of the same order.
            return (from p in Database.ProductionOrders
                    where (docNumber < 1 || p.DocNumber == docNumber) && (string.IsNullOrEmpty(warehouseCode) || Database.ProductionOrderLines.Where(l => l.DocAbsEntry == p.AbsEntry).Any(l => l.Warehouse == warehouseCode)) && (!forReturn || Database.ProductionOrderLines.Exists(l => l.DocAbsEntry == p.AbsEntry && l.IssuedQuantity > 0m)) && (dueDate <= Util.NULL_Date || p.DueDate == dueDate) && (string.IsNullOrEmpty(productCode) || Database.ProductionOrderLines.Where(l => l.DocAbsEntry == p.AbsEntry).Any(l => l.ItemNo == productCode))
                    orderby p.DocNumber
                    select p).ToList();
        }

        /// <summary>
        /// Only lines whose issue method is manual are returned, from every order when docEntry is
        /// zero or negative, sorted by order and then by VisualOrder.
        /// </summary>
        public List<ProductionOrderLine> GetManualProductionOrderLines(BLRequestContext request, int docEntry, bool forReturn, int branchId)
        {
            if (Database.ProductionOrderLines == null)
            {
                return new List<ProductionOrderLine>();
            }
            List<ProductionOrderLine> lines = (from l in Database.ProductionOrderLines
                                               where (docEntry <= 0 || l.DocAbsEntry == docEntry) && (!forReturn || l.IssuedQuantity > 0m) && l.ProductionOrderIssueType == VVIssueMethod.VVIssueMethodEnum.VVIssueMethodManual
                                               orderby l.DocAbsEntry, l.VisualOrder
                                               select l).ToList();
            // The first pass must finish before the second, because the second reads the Item that
            // GetItem attached here. The request context passed to GetItem is null.
            lines.ForEach(delegate(ProductionOrderLine l)
            {
                l.Item = GetItem(null, l.ItemNo);
            });
            lines.ForEach(delegate (ProductionOrderLine l)
            {
                l.ItemName = l.Item.ItemName;
            });
            return lines;
        }

        /// <summary>
        /// A line counts as not picked exactly when its status is still Released.
        /// </summary>
        private static bool IsLineNotPicked(PickListLine l)
        {
            return l.Status == VVPickStatus.VVPickStatusEnum.Released;
        }

        /// <summary>
        /// True when every serial/batch/bin entry on every line has a picked quantity of zero. A
        /// pick list with no lines, or lines with no entries, also gives true, because All holds on
        /// an empty sequence.
        /// </summary>
        private static bool HasNoPickedQuantity(PickList p)
        {
            return p.Lines.All(delegate(PickListLine l)
            {
                return l.SerBatBins.All(delegate(PickListLineSerBatBin s)
                {
                    return s.PickedQuantity == 0m;
                });
            });
        }

        private static bool IsSerBatBinQuantityUnpicked(PickListLineSerBatBin s)
        {
            return s.PickedQuantity == 0m;
        }

        private static bool IsSerBatBinNotPicked(PickListLineSerBatBin s)
        {
            return s.Status == VVPickStatus.VVPickStatusEnum.Released;
        }

        /// <summary>
        /// Keeps only invoices with at least one open line, applies the optional filters, and
        /// returns the highest DocNum first. The item filter matches invoice lines through
        /// DocEntry.
        /// </summary>
        public List<ARInvoice> GetOpenARInvoices(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, bool loadLines, string itemCode, int branchId)
        {
            return (from p in Database.ARInvoices
                    where p.LineCountOpen > 0 && (docNumber < 1 || p.DocNum == docNumber) && (string.IsNullOrEmpty(customerCode) || p.CardCode == customerCode) && (dueDate <= Util.NULL_Date || p.DocDueDate == dueDate) && (string.IsNullOrEmpty(itemCode) || Database.ARInvoiceLines.Where((ARInvoiceLine l) => l.DocEntry == p.DocEntry).Any((ARInvoiceLine l) => l.ItemCode == itemCode))
                    orderby p.DocNum descending
                    select p).ToList();
        }

        /// <summary>
        /// Uses the same filtering and descending DocNum order as GetOpenARInvoices, but over
        /// deliveries and their lines.
        /// </summary>
        public List<Delivery> GetOpenDeliveries(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, bool loadLines, string itemCode, int branchId)
        {
            return (from d in Database.Deliveries
                    where d.LineCountOpen > 0 && (docNumber < 1 || d.DocNum == docNumber) && (string.IsNullOrEmpty(customerCode) || d.CardCode == customerCode) && (dueDate <= Util.NULL_Date || d.DocDueDate == dueDate) && (string.IsNullOrEmpty(itemCode) || Database.DeliveryLines.Where((DeliveryLine l) => l.DocEntry == d.DocEntry).Any((DeliveryLine l) => l.ItemCode == itemCode))
                    orderby d.DocNum descending
                    select d).ToList();
        }

        private static bool IsSalesOrderLineOpen(SalesOrderLine l)
        {
            return l.LineStatus == VVLineStatus.VVLineStatusEnum.Open;
        }

        /// <summary>
        /// True when a screen field of the customization data names the screen.
        /// </summary>
        public bool GetCustomFieldsExistForScreen(BLRequestContext request, string screenName)
        {
            // A null ScreenFields list yields false rather than an exception.
            return Database.Customization.ScreenFields != null && Database.Customization.ScreenFields.Any(f => f.Screen == screenName);
        }

        /// <summary>
        /// Counts the entries of a line whose status has moved past Released.
        /// </summary>
        private static int CountPickedSerBatBins(PickListLine l)
        {
            return l.SerBatBins.Count((PickListLineSerBatBin s) => s.Status != VVPickStatus.VVPickStatusEnum.Released);
        }

        private static bool IsLineStatusNotPicked(PickListLine p)
        {
            return p.Status == VVPickStatus.VVPickStatusEnum.Released;
        }

        /// <summary>
        /// Replaces a null barcode list with an empty one so barcodes can be added without a null
        /// check.
        /// </summary>
        private static void EnsureBarCodes(Item item)
        {
            if (item.BarCodes == null)
            {
                item.BarCodes = new List<BarCode>();
            }
        }

        private static bool IsNotSynchronized(MobilePickingParameters p)
        {
            return !p.IsSynchronized;
        }

        private static int GetPickListAbsEntry(MobilePickingParameters p)
        {
            return p.PickListAbsEntry;
        }

        private static int GetPickListLineNumber(MobilePickingParameters p)
        {
            return p.PickListLineNumber;
        }

        private static bool HasReleasedQuantity(PickListLineSerBatBin s)
        {
            return s.ReleasedQuantity > 0m;
        }

        /// <summary>
        /// Entries with zero or negative released quantity are not counted.
        /// </summary>
        private static int CountReleasedSerBatBins(PickListLine l)
        {
            return l.SerBatBins.Count((PickListLineSerBatBin s) => s.ReleasedQuantity > 0m);
        }

        private static decimal GetEntryQuantity(MobileTransactionEntry e)
        {
            return e.Quantity;
        }

        private static decimal SelectEntryQuantity(MobileTransactionEntry e)
        {
            return e.Quantity;
        }

        private static decimal ReadEntryQuantity(MobileTransactionEntry e)
        {
            return e.Quantity;
        }

        private static bool IsPickingNotSynchronized(MobilePickingParameters p)
        {
            return !p.IsSynchronized;
        }

        private static int SelectPickListAbsEntry(MobilePickingParameters p)
        {
            return p.PickListAbsEntry;
        }

        private static int SelectPickListLineNumber(MobilePickingParameters p)
        {
            return p.PickListLineNumber;
        }

        private static int GetPurchaseOrderLineDocEntry(PurchaseOrderLine l)
        {
            return l.DocEntry;
        }

        private static int GetPurchaseOrderLineVisualOrder(PurchaseOrderLine l)
        {
            return l.VisualOrder;
        }

        /// <summary>
        /// Sets both Item and ItemName in one call. ItemName comes from the item that GetItem just
        /// returned.
        /// </summary>
        private void LoadPurchaseOrderLineItem(PurchaseOrderLine l)
        {
            l.Item = GetItem(null, l.ItemCode);
            l.ItemName = l.Item.ItemName;
        }

        private static int GetSalesOrderLineDocEntry(SalesOrderLine l)
        {
            return l.DocEntry;
        }

        private static int GetSalesOrderLineVisualOrder(SalesOrderLine l)
        {
            return l.VisualOrder;
        }

        /// <summary>
        /// Reads the on-hand quantity recorded for one bin location stock entry.
        /// </summary>
        private static decimal GetOnHandQuantity(BinLocationStock stock)
        {
            return stock.OnHandQuantity;
        }
    }
}
