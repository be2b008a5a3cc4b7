/*
 * Answers LMS service queries for a demo client from the in-memory collections of the shared
 * Database. Lookups of bin locations, partners and deliveries return null, zero or an empty list
 * when their collection is null, and otherwise match with LINQ. Open deliveries are annotated with
 * how many distinct base lines have pending mobile transactions. Delivery lines get their item,
 * item name and prepared return quantity.
 */
using BLServicesBaseInterfaces;
using BxServiceClientLib;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
    {
        public BinLocation GetBinLocation(BLRequestContext request, string code, int branchId)
        {
            if (Database.BinLocations == null)
                return null;
            // SingleOrDefault gives null when no code matches and throws InvalidOperationException
            // when two bin locations share the code; the match is exact and case-sensitive.
            return Database.BinLocations.SingleOrDefault(b => b.BinLocationCode == code);
        }
        public int GetBinLocationsNumberForBinCodeMask(BLRequestContext request, string binCodeMask, int branchId)
        {
            if (Database.BinLocations == null)
                return 0;
            // Counts codes that contain the mask as a plain, case-sensitive substring, so mask
            // "A-0" counts both "A-01" and "BA-02"; no wildcard is interpreted.
            return Database.BinLocations.Count(b => b.BinLocationCode.Contains(binCodeMask));
        }
        public BusinessPartner GetCustomer(BLRequestContext request, string cardCode)
        {
            if (Database.BusinessPartners == null)
                return null;
            // Both the code and the customer card type must match, so a supplier with the same
            // code yields null here.
            return Database.BusinessPartners.SingleOrDefault(p => p.CardCode == cardCode && p.CardType == VVCardTypes.CUSTOMER);
        }
        public BusinessPartner GetSupplier(BLRequestContext request, string cardCode)
        {
            if (Database.BusinessPartners == null)
                return null;
            // Mirrors GetCustomer with the supplier card type; two partners with the same code and
            // type make SingleOrDefault throw.
            return Database.BusinessPartners.SingleOrDefault(p => p.CardCode == cardCode && p.CardType == VVCardTypes.SUPPLIER);
        }
        public List<BusinessPartner> GetCustomersByCodeOrNamePart(BLRequestContext request, string search)
        {
            if (Database.BusinessPartners == null)
                return new List<BusinessPartner>();
            // Lowercasing both sides makes the match case-insensitive on code or name, e.g. search
            // "ab" finds code "C-AB1" or name "Tabs".
            return (from p in Database.BusinessPartners where p.CardType == VVCardTypes.CUSTOMER && (p.CardCode.ToLower().Contains(search.ToLower()) || p.CardName.ToLower().Contains(search.ToLower())) select p).ToList();
        }
        public List<BusinessPartner> GetSuppliersByCodeOrNamePart(BLRequestContext request, string search)
        {
            if (Database.BusinessPartners == null)
                return new List<BusinessPartner>();
            return (from p in Database.BusinessPartners where p.CardType == VVCardTypes.SUPPLIER && (p.CardCode.ToLower().Contains(search.ToLower()) || p.CardName.ToLower().Contains(search.ToLower())) select p).ToList();
        }
        public BusinessPlace GetBusinessPlaceByID(BLRequestContext request, int bplId)
        {
            // Nothing is looked up: any id yields a place named from it, e.g. 3 gives "DEMO 3".
            return new BusinessPlace { BranchId = bplId, BranchName = "DEMO " + bplId.ToString() };
        }
        public List<BusinessPlace> GetBusinessPlacesForEmployeeID(BLRequestContext request, int employeeID)
        {
            // Every employee of the demo may work in every business place.
            return Database.Employees.Any(e => e.EmployeeID == employeeID) ? Database.BusinessPlaces : new List<BusinessPlace>();
        }
        public List<DatabaseEntry> GetDatabases(BLRequestContext request)
        {
            // Returns the stored list itself, so a caller that changes it changes the demo data.
            return Database.Databases;
        }
        public List<Delivery> GetOpenDeliveries(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, int branchId)
        {
            if (Database.Deliveries == null)
                return new List<Delivery>();

            // Each filter is off at its neutral value: docNumber below 1, an empty customer or
            // item code, or a dueDate not after Util.NULL_Date. Only deliveries with open lines
            // pass, and the item filter checks whether any line of the delivery carries that item.
            var result = (from d in Database.Deliveries
                          where d.LineCountOpen > 0 && (docNumber < 1 || d.DocNum == docNumber) && (string.IsNullOrEmpty(customerCode) || d.CardCode == customerCode) && (dueDate <= Util.NULL_Date || d.DocDueDate == dueDate) && (string.IsNullOrEmpty(itemCode) || Database.DeliveryLines.Where(l => l.DocEntry == d.DocEntry).Any(l => l.ItemCode == itemCode))
                          select d).ToList();

            if (Database.MobileTransactionLines == null)
                return result;

            foreach (var delivery in result)
            {
                // The count is reset first so that a value from an earlier call is not kept on the
                // stored delivery.
                delivery.PreparedForReturnLineCount = 0;
                // Only transaction lines based on this delivery that are still Open or
                // ReadyToProcess count as prepared.
                var transactions = Database.MobileTransactionLines
                    .Where(l => l.BaseDocEntry == delivery.DocEntry && l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.Delivery &&
                    (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open))
                    .ToList();
                if (transactions != null && transactions.Count > 0)
                {//evaluate distinct base document lines
                    // Several transactions may target the same delivery line, and each base line
                    // is counted once. For example, BaseDocLine values 0, 0 and 2 give a count of
                    // 2.
                    List<int> processedLines = new List<int>();
                    foreach (var transaction in transactions)
                        if (transaction.BaseDocEntry == delivery.DocEntry && transaction.BaseDocType == VVDocumentType.VVDocumentTypeEnum.Delivery && !processedLines.Contains(transaction.BaseDocLine))
                            processedLines.Add(transaction.BaseDocLine);
                    // With no transaction the count stays 0 (set above), also once prepared lines
                    // are posted.
                    delivery.PreparedForReturnLineCount = processedLines.Count;
                }
            }
            return result;
        }

        public List<int> GetSalesOrderNumbersForDelivery(BLRequestContext request, int docEntry, int branchId)
        {
            List<int> r = new List<int>();
            // Collects the distinct base sales order entries of the delivery's lines first, then
            // maps them to sales order document numbers.
            var l = (from d in Database.DeliveryLines
                     where d.DocEntry == docEntry orderby d.DocEntry, d.VisualOrder select d).ToList();
            // Duplicates are skipped because many lines may come from one sales order; BaseEntry
            // values 5, 5 and 7 give entries 5 and 7.
            foreach (var dl in l)
                if (!r.Contains(dl.BaseEntry))
                    r.Add(dl.BaseEntry);

            var o = (from d in Database.SalesOrders
                     where r.Contains(d.DocEntry)
                     select d).ToList();

            // The list is rebuilt to hold DocNum values instead of DocEntry, and their order
            // follows Database.SalesOrders, not the delivery lines.
            r = new List<int>();
            if (o != null)
                foreach (var so in o)
                    if (!r.Contains(so.DocNum))
                        r.Add(so.DocNum);
            return r;
        }

        public List<DeliveryLine> GetDeliveryLines(BLRequestContext request, List<int> docEntriesInt)
        {
            if (Database.DeliveryLines == null || docEntriesInt == null || docEntriesInt.Count < 1)
                return new List<DeliveryLine>();

            // Lines with no remaining open quantity are left out, and the rest are ordered by
            // document, then visual order.
            var result = (from l in Database.DeliveryLines where docEntriesInt.Contains(l.DocEntry) && l.RemainingOpenQuantity > 0 orderby l.DocEntry, l.VisualOrder select l).ToList();
            // Item must be filled before the next step reads ItemName from it.
            result.ForEach(l => l.Item = GetItem(null, l.ItemCode));
            result.ForEach(l => l.ItemName = l.Item.ItemName);
            // What the pending sales returns on the line hold, in the line's unit.
            result.ForEach(l => l.PreparedForReturnQuantity = PreparedQuantity(l.DocEntry, l.LineNumber, VVDocumentType.VVDocumentTypeEnum.Delivery, VVDocumentType.VVDocumentTypeEnum.SalesReturn) / l.ItemsUnitMsr);
            return result;
        }

        public Delivery GetDelivery(BLRequestContext request, int docNumber, int branchId)
        {
            if (Database.Deliveries == null)
                return null;
            // Matches by document number, not DocEntry.
            return Database.Deliveries.SingleOrDefault(i => i.DocNum == docNumber);
        }
    }
}
