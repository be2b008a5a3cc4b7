/*
 * Answers the demo's pick-and-pack, goods-receipt and goods-issue queries from the in-memory lists
 * reached through the static LMSDemoDB import. Each search starts from document headers and
 * narrows them with optional filters, where an empty string, a number below 1 or the null date
 * turns a filter off. Progress figures (Received, Delivered) are worked out from pending mobile
 * transaction lines and their entries. These figures and other results are written onto the stored
 * objects themselves, so each call resets them before adding. The sales search calls the line
 * methods for each document, which in turn query bin stocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData;
using BxServiceClientLib;
using BxServiceCommon.Data;
using BXMobileLMSServices;
using BLServicesBaseInterfaces;
using BXMobileLMSData.Enums;

namespace BXMobileLMSClient
{
	public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
	{
		#region Pick & Pack

		/// <summary>
		/// Header filters run first, then each non-empty line-level filter removes more pick lists,
		/// so all given filters must hold at once; a missing pick-list store yields null rather
		/// than an empty list.
		/// </summary>
		public List<PickList> GetOpenPickLists(BLRequestContext request, int pickListNo, string customer, DateTime dueDate, string item, string warehouse, string binLocation, int employeeNo, Dictionary<string, object> userFields, int branchId)
		{
			if (Database.PickLists == null)
				return null;

			// A pick list must have open bin lines and must not be Closed (the demo loads every pick list as Released). A
			// pickListNo below 1 or a NULL_Date due date turns that filter off.
			List<PickList> openPickLists = Database.PickLists.Where(p =>
										(pickListNo < 1 || p.AbsEntry == pickListNo) &&
										(dueDate == Util.NULL_Date || p.PickDate == dueDate) &&
										(p.SBBLineCountOpen > 0) &&
										(p.Status != VVPickStatus.VVPickStatusEnum.Closed)).ToList<PickList>();

			// With customer "C1", a pick list stays only if at least one of its lines has released
			// quantity above zero and CustomerCode "C1"; lines with nothing released do not count.
			if (!string.IsNullOrEmpty(customer))
				openPickLists.RemoveAll(p => Database.PickListLines.Where(l => l.AbsEntry == p.AbsEntry && l.ReleasedQuantity > 0 && l.CustomerCode == customer).Count() == 0);

			if (!string.IsNullOrEmpty(item))
				openPickLists.RemoveAll(p => Database.PickListLines.Where(l => l.AbsEntry == p.AbsEntry && l.ReleasedQuantity > 0 && l.ItemCode == item).Count() == 0);

			if (!string.IsNullOrEmpty(warehouse))
				openPickLists.RemoveAll(p => Database.PickListLines.Where(l => l.AbsEntry == p.AbsEntry && l.ReleasedQuantity > 0 && l.WarehouseCode == warehouse).Count() == 0);

			// Bin filtering looks at the bin-level rows (PickListLineSBBs) rather than the lines
			// themselves.
			if (!string.IsNullOrEmpty(binLocation))
				openPickLists.RemoveAll(p => Database.PickListLineSBBs.Where(s => s.AbsEntry == p.AbsEntry && s.ReleasedQuantity > 0 && s.BinCode == binLocation).Count() == 0);

			return openPickLists;
		}

		/// <summary>
		/// Single throws when no pick list, or more than one, has this AbsEntry, so true is
		/// returned only after the picker is set; an earlier picker is overwritten.
		/// </summary>
		public bool TakePickList(BLRequestContext request, int pickListAbsEntry, int empID)
		{
			if (Database.PickLists == null)
				return false;

			Database.PickLists.Single(p => p.AbsEntry == pickListAbsEntry).PickerEmpID = empID;

			return true;
		}

		public List<Printer> GetActivePrintersByEmployeeID(BLRequestContext request, int employeeID)
		{
			// A known employee gets the stored printer list itself, and an unknown one gets a new
			// empty list.
			return Database.Employees.Any(e => e.EmployeeID == employeeID) ? Database.Printers : new List<Printer>();
		}

		public bool PrintLabels(BLRequestContext request, PrintingParameters printingParameters)
		{
			// A print job for a known printer is kept as the demo's printed labels.
			if (!Database.Printers.Any(p => p.Code == printingParameters.PrinterCode)) return false;
			// The parameters object is stored as given, and repeated jobs are all kept.
			Database.PrintedLabels.Add(printingParameters);
			return true;
		}

		#endregion Pick & Pack

		#region Goods Receipt

		/// <summary>
		/// A missing store gives an empty list. A due date at or before NULL_Date turns the date
		/// filter off, and warehouse and item matches are looked up in PurchaseOrderLines by
		/// DocEntry for both document kinds.
		/// </summary>
		public List<PurchaseDocumentBase> GetOpenAPReserveInvoicesOrPurchaseOrders(BLRequestContext request, int docNumber, string warehouseCode, string supplierCode, DateTime dueDate, string itemCode, int employeeID, int branchId)
		{
			if (Database.PurchaseDocs == null)
				return new List<PurchaseDocumentBase>();

			List<PurchaseDocumentBase> openDocs =
				Database.PurchaseDocs.Where(p => p.LineCountOpen > 0 &&
												(docNumber < 1 || p.DocNum == docNumber) &&
												(string.IsNullOrEmpty(warehouseCode) || Database.PurchaseOrderLines.Where(l => l.DocEntry == p.DocEntry).Any(l => l.WarehouseCode == warehouseCode)) &&
												(string.IsNullOrEmpty(supplierCode) || p.CardCode == supplierCode) &&
												(dueDate <= Util.NULL_Date || p.DocDueDate == dueDate) &&
												(string.IsNullOrEmpty(itemCode) || Database.PurchaseOrderLines.Where(l => l.DocEntry == p.DocEntry).Any(l => l.ItemCode == itemCode))).ToList<PurchaseDocumentBase>();

			// Without transaction lines, each document's Received keeps the value it already had.
			if (Database.MobileTransactionLines == null)
				return openDocs;

			foreach (PurchaseDocumentBase purchaseDoc in openDocs)
			{
				// Only transactions that are open, ready to process or in error count as pending. Lines
				// with any other status are ignored when computing progress.
				List<MobileTransactionLine> mobileLines = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == purchaseDoc.DocEntry &&
																									   l.BaseDocType == (purchaseDoc.IsPurchaseOrder ? VVDocumentType.VVDocumentTypeEnum.PurchaseOrder : VVDocumentType.VVDocumentTypeEnum.APReserveInvoice) &&
																										(l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
																										 l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).ToList<MobileTransactionLine>();
				// ToList never returns null, so in practice this skips documents with no pending
				// lines and leaves their Received as it was.
				if (mobileLines == null || mobileLines.Count <= 0)
					continue;

				List<int> distinctBaseDocLines = new List<int>();
				foreach (MobileTransactionLine line in mobileLines)
					if (line.BaseDocEntry == purchaseDoc.DocEntry &&
						line.BaseDocType == (purchaseDoc.IsPurchaseOrder ? VVDocumentType.VVDocumentTypeEnum.PurchaseOrder : VVDocumentType.VVDocumentTypeEnum.APReserveInvoice) &&
						!distinctBaseDocLines.Contains(line.BaseDocLine)) 
										distinctBaseDocLines.Add(line.BaseDocLine);
				purchaseDoc.Received = distinctBaseDocLines.Count;
			}

			return openDocs;
		}

		public PurchaseOrder GetPurchaseOrder(BLRequestContext request, int docNumber, int branchId)
		{
			if (Database.PurchaseDocs == null)
				return null;

			// SingleOrDefault throws if two purchase orders share the number; the as-cast gives
			// null if the stored document is not a PurchaseOrder.
			PurchaseDocumentBase doc = Database.PurchaseDocs.SingleOrDefault(p => p.IsPurchaseOrder && p.DocNum == docNumber);

			if (doc != null)
				return doc as PurchaseOrder;

			return null;
		}

		public List<PurchaseOrderLine> GetPurchaseOrderLines(BLRequestContext request, int docEntry)
		{
			if (Database.PurchaseOrderLines == null)
				return new List<PurchaseOrderLine>();

			// Only lines with quantity still open are returned, ordered by VisualOrder, since
			// every line shares the same DocEntry.
			List<PurchaseOrderLine> lines = Database.PurchaseOrderLines.Where(l => l.DocEntry == docEntry && l.RemainingOpenQuantity > 0).OrderBy(l => l.DocEntry).ThenBy(l => l.VisualOrder).ToList<PurchaseOrderLine>();
			lines.ForEach(l => { l.Item = GetItem(null, l.ItemCode); l.ItemName = l.Item.ItemName; });
			
			if (Database.MobileTransactionLines == null)
				return lines;

			foreach (PurchaseOrderLine line in lines)
			{
				// Reset first so repeated calls do not add onto the value left on the shared line
				// object.
				line.Received = 0;

				List<MobileTransactionLine> trLines = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == docEntry &&
																								 l.BaseDocLine == line.LineNumber &&
																								 l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.PurchaseOrder &&
																								 l.ItemCode == line.ItemCode &&
																								 (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
																								  l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).ToList<MobileTransactionLine>();
				// Lines in Open status are selected, but only their ReadyToProcess or Error
				// entries add quantity: entries of 6 and 4 with ItemsPerUnit 5 give Received = 2.
				if (trLines != null)
					foreach (MobileTransactionLine trLine in trLines)
					foreach (var tr in Database.MobileTransactionEntries.Where(e => e.LineCode == trLine.Code &&
																			   (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
																				e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)))
						line.Received += tr.Quantity;

				line.Received = line.Received / line.ItemsPerUnit;
			}
			
			return lines;
		}

		public PurchaseOrderLine GetPurchaseOrderLine(BLRequestContext bLRequestContext, int docEntry, int docLineNum)
		{
			if (Database.PurchaseOrderLines == null)
				return null;

			// SingleOrDefault throws if two lines match; item details are filled the same way as
			// in GetPurchaseOrderLines.
			PurchaseOrderLine line = Database.PurchaseOrderLines.SingleOrDefault(l => l.DocEntry == docEntry && l.LineNumber == docLineNum);
			line.Item = GetItem(null, line.ItemCode);
			line.ItemName = line.Item.ItemName;
			return line;
		}

		#endregion Goods Receipt

		#region Goods Issue

		public List<SalesDocumentBase> GetOpenSalesOrdersOrARReserveInvoices(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, bool onlySalesOrders, bool forTransfer, bool forSOBatchTransfer, bool batchReserved, int employeeId, int branchId)
		{
			// Open orders (and, unless only orders are asked for, open reserve invoices), filtered
			// like the other document searches.
			List<SalesDocumentBase> docs = Database.SalesOrders.Cast<SalesDocumentBase>().Concat(onlySalesOrders ? new List<SalesDocumentBase>() : Database.ARReserveInvoices.Cast<SalesDocumentBase>())
				.Where(d => d.LineCountOpen > 0 && (docNumber < 1 || d.DocNum == docNumber) && (string.IsNullOrEmpty(customerCode) || d.CardCode == customerCode) && (dueDate <= Util.NULL_Date || d.DocDueDate == dueDate)
					&& (string.IsNullOrEmpty(itemCode) || Database.SalesOrderLines.Any(l => d.IsSalesOrder && l.DocEntry == d.DocEntry && l.ItemCode == itemCode) || Database.ARReserveInvoiceLines.Any(l => d.IsReserveInvoice && l.DocEntry == d.DocEntry && l.ItemCode == itemCode)))
				.ToList();
			// Delivered counts the open lines with prepared quantities; the stock flag holds when
			// every open line's item has stock in its warehouse.
			foreach (SalesDocumentBase d in docs)
			{
				// Lines come from the per-document methods, which already compute each line's
				// Delivered and stock flag; this means one stock query per open line of every
				// document.
				List<SalesDocumentLineBase> lines = d.IsSalesOrder ? GetSalesOrderLines(request, d.DocEntry, false, false, false, branchId).Cast<SalesDocumentLineBase>().ToList() : GetARReserveInvoiceLines(request, d.DocEntry, branchId).Cast<SalesDocumentLineBase>().ToList();
				d.Delivered = lines.Count(l => l.Delivered > 0);
				// All on an empty line list gives true.
				d.AvailableStocksInWarehouseForLines = lines.All(l => l.AvailableStocksInWarehouse);
			}
			return docs;
		}

		/// <summary>
		/// Fills Delivered (what is prepared, in the line's unit) and AvailableStocksInWarehouse of
		/// a sales document line from the open mobile transactions based on it.
		/// </summary>
		private void FillPrepared(SalesDocumentLineBase line, VVDocumentType.VVDocumentTypeEnum baseDocType, int branchId)
		{
			// Dividing by ItemsPerUnit turns the prepared inventory quantity into the line's unit.
			line.Delivered = PreparedQuantity(line.DocEntry, line.LineNumber, baseDocType) / line.ItemsPerUnit;
			List<BinLocationStock> stocks = GetBinLocationStocks(null, line.WarehouseCode, null, line.ItemCode, null, null, false, false, true, null, false, branchId);
			// Bin quantities are summed, so bins holding 3 and -3 give 0 and the flag stays false.
			line.AvailableStocksInWarehouse = stocks != null && stocks.Sum(stock => stock.OnHandQuantity) > 0;
		}

		public SalesOrder GetSalesOrder(BLRequestContext request, int docNumber, int branchId)
		{
			if (Database.SalesOrders == null)
				return null;

			// SingleOrDefault throws if two sales orders share the number.
			return Database.SalesOrders.SingleOrDefault(p => p.DocNum == docNumber);
		}

		public List<SalesOrderLine> GetSalesOrderLines(BLRequestContext request, int docEntry, bool forTransfer, bool forSOBatchTransfer, bool forBatchDelivery, int branchId)
		{
			if (Database.SalesOrderLines == null)
				return new List<SalesOrderLine>();

			// Same selection and order as GetPurchaseOrderLines: open lines only, by VisualOrder.
			List<SalesOrderLine> lines = Database.SalesOrderLines.Where(l => l.DocEntry == docEntry && l.RemainingOpenQuantity > 0).OrderBy(l => l.DocEntry).ThenBy(l => l.VisualOrder).ToList<SalesOrderLine>();
			if (Database.MobileTransactionLines == null)
				return lines;

			foreach (SalesOrderLine line in lines)
			{
				// Reset first so earlier results left on the shared line do not accumulate.
				line.Delivered = 0;

				List<MobileTransactionLine> trLines = Database.MobileTransactionLines.Where(l => l.BaseDocEntry == docEntry &&
																								 l.BaseDocLine == line.LineNumber &&
																								 l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.SalesOrder &&
																								 l.ItemCode == line.ItemCode &&
																								 (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
																								  l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)).ToList<MobileTransactionLine>();
				// As for purchase lines, only ReadyToProcess or Error entries add to Delivered,
				// even for lines in Open status.
				if (trLines != null)
					foreach (MobileTransactionLine trLine in trLines)
						foreach (var tr in Database.MobileTransactionEntries.Where(e => e.LineCode == trLine.Code &&
																				   (e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess ||
																					e.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Error)))
							line.Delivered += tr.Quantity;

				// Entries totalling 12 with ItemsPerUnit 4 give Delivered = 3.
				line.Delivered = line.Delivered / line.ItemsPerUnit;


				// Starts false so a null or non-positive stock total leaves it false.
				line.AvailableStocksInWarehouse = false;
				List<BinLocationStock> stocks = GetBinLocationStocks(request, line.WarehouseCode, null, line.ItemCode, null, null, false, false, true, null, false, branchId);
				if (stocks != null &&  stocks.Sum(stock => stock.OnHandQuantity) > 0)
					line.AvailableStocksInWarehouse = true;				
			}

			return lines;
		}

		/// <summary>
		/// The batches the open lines of the sales order of that number are made out for (all its
		/// lines when docLine is negative).
		/// </summary>
		public List<DocLineAllocation> GetBatchNumbersForSalesOrder(BLRequestContext request, int docNumber, int docLine)
		{
			// If several orders share the number, the first one found is used.
			SalesOrder order = Database.SalesOrders.FirstOrDefault(o => o.DocNum == docNumber);
			if (order == null)
				return new List<DocLineAllocation>();
			return Database.SalesOrderLines.Where(l => l.DocEntry == order.DocEntry && (docLine < 0 || l.LineNumber == docLine) && !string.IsNullOrEmpty(l.DistNumber) && l.LineStatus != VVLineStatus.VVLineStatusEnum.Closed)
				.Select(l => new DocLineAllocation { BaseDocEntry = order.DocEntry, BaseDocNumber = order.DocNum, BaseDocLineNumber = l.LineNumber, ItemCode = l.ItemCode, WarehouseCode = l.WarehouseCode, BinCode = l.BinCode, DistNumber = l.DistNumber, Quantity = l.RemainingOpenQuantity }).ToList();
		}

		public SerialNumberMaster GetSerialNumber(BLRequestContext request, string itemCode, string serialNumber)
		{
			if (Database.Serials == null)
				return null;

			// Both item code and serial number must match; otherwise null is returned.
			return Database.Serials.FirstOrDefault(s => s.ItemCode == itemCode && s.SerialNumber == serialNumber);
		}


		#endregion Goods Issue
	}
}
