/*
 * Turns the in-memory demo database's mobile transaction heads, lines and entries into delivery,
 * sales order, goods receipt and goods issue documents and their lines. Each header method keeps
 * heads whose status is Open or ReadyToProcess and whose document type fits. For each such head it
 * counts that head's Open or ReadyToProcess lines and drops headers whose count is below one. Each
 * line method takes a head code, matches every transaction line of that head to its item, and
 * copies item and unit data. The HeadCode on a header is the key its line method filters on.
 */
using System.Collections.Generic;
using System.Linq;
using BxServiceClientLib;
using BXMobileLMSServices;
using BLServicesBaseInterfaces;
using BXMobileLMSData;
using static BXMobileLMSClient.Demo.LMSDemoDB;
using BXMobileLMSData.Enums;
 
namespace BXMobileLMSClient
{
    public partial class LMSDemoClient : BxServiceClientBase, ILMSServices
	{
		/// <summary>
		/// Returns an empty list when the heads collection is null. CardName is read with Single,
		/// so a head whose CardCode matches no partner, or more than one, throws.
		/// </summary>
		public List<Delivery> GetMobileTransactionsConvertedToDeliveries(BLRequestContext request)
		{
			var deliveries = new List<Delivery>();
			if (Database.MobileTransactionHeads != null)
			{
				//Open Delivery
				foreach (var head in Database.MobileTransactionHeads.Where(h => h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open 
					|| h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
				{
					// Only delivery heads whose BaseDocTypeTrans is None are used, so deliveries
					// built on another document are left out.
					if (head.DocType == VVDocumentType.VVDocumentTypeEnum.Delivery && head.BaseDocTypeTrans == VVDocumentType.VVDocumentTypeEnum.None) 
					{
						// LineCountOpen counts only this head's lines that are Open or
						// ReadyToProcess, not all of its lines.
						deliveries.Add(new Delivery() 
						{ 
							CardCode = head.CardCode,
							CardName = Database.BusinessPartners.Single(p => p.CardCode == head.CardCode).CardName, 
							HeadCode = head.Code,
							DocDueDate = head.PostingDate,
							LineCountOpen = Database.MobileTransactionLines.Count(l => (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open || l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess) && l.HeadCode == head.Code)
						});
						// This runs after each add, so a header is removed as soon as it is added
						// with no open lines. For example, a head whose three lines are all in
						// other states gets LineCountOpen 0 and is dropped. The result matches one
						// filter pass after the loop.
						deliveries.RemoveAll(d => d.LineCountOpen < 1);
					}
				}
			}
			return deliveries;
		}

		/// <summary>
		/// Takes every line of the head, whatever its status, and returns an empty list when the
		/// lines collection is null. Each line's ItemCode must match an item, because the item's
		/// name, units and batch and serial flags are read from it.
		/// </summary>
		public List<DeliveryLine> GetMobileTransactionsConvertedToDeliveryLines(BLRequestContext request, string headCode)
		{
			if (Database.MobileTransactionLines == null) { return new List<DeliveryLine>(); } 
			var deliveryLines = new List<DeliveryLine>();
			var transactionLines = Database.MobileTransactionLines.Where(l => l.HeadCode == headCode).ToList();
			foreach (var line in transactionLines)
			{
				var item = Database.Items.FirstOrDefault(i => i.ItemCode == line.ItemCode);

				// Quantity sums the entries that match this line's item, head and line code. For
				// example, entries of 2 and 3 give 5, and a line with no entries gets 0.
				// LineNumber is always 0 here.
				var deliveryLine = new DeliveryLine()
				{
					Item = item,
					ItemCode = line.ItemCode,
					ItemName = item.ItemName,
					ItemsUnitMsr = item.SalesUnitMsr,
					LineNumber = 0,
					ManageBatchNumbers = item.ManageBatchNumbers,
					ManageSerialNumbers = item.ManageSerialNumbers,
					TransactionHeadCode = line.HeadCode,
					TransactionLineCode = line.Code,
					Quantity = Database.MobileTransactionEntries.Where(l => l.ItemCode == line.ItemCode && l.HeadCode == line.HeadCode && l.LineCode == line.Code).Sum(l => l.Quantity),
					Unit = item.SalesUnit,
					UoM = line.UoMCode,
					UoMEntry = line.UoMAbsEntry,
					WarehouseCode = line.WHCode
				};
				deliveryLines.Add(deliveryLine);
			}
			return deliveryLines;
		}

		/// <summary>
		/// Works like the delivery header method, but for SalesOrder heads with no base document
		/// type. CardName again uses Single, so the partner must exist exactly once.
		/// </summary>
		public List<SalesOrder> GetMobileTransactionsConvertedToSalesOrders(BLRequestContext request)
		{
			var salesOrders = new List<SalesOrder>();
			if (Database.MobileTransactionHeads != null)
			{
				//Open SalesOrder
				foreach (var head in Database.MobileTransactionHeads.Where(h => h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open
					|| h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
				{
					if (head.DocType == VVDocumentType.VVDocumentTypeEnum.SalesOrder && head.BaseDocTypeTrans == VVDocumentType.VVDocumentTypeEnum.None)
					{
						salesOrders.Add(new SalesOrder()
						{
							CardCode = head.CardCode,
							CardName = Database.BusinessPartners.Single(p => p.CardCode == head.CardCode).CardName,
							HeadCode = head.Code,
							DocDueDate = head.PostingDate,
							LineCountOpen = Database.MobileTransactionLines.Count(l => (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open ||
								l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess) && l.HeadCode == head.Code)
						});
						// This drops sales orders with no Open or ReadyToProcess lines right after
						// each add.
						salesOrders.RemoveAll(d => d.LineCountOpen < 1);			
					}
				}
			}
			return salesOrders;
		}

		/// <summary>
		/// Unlike delivery lines, these lines carry no quantity, item name or head and line codes.
		/// Only item, unit, UoM entry and warehouse data are copied.
		/// </summary>
		public List<SalesOrderLine> GetMobileTransactionsConvertedToSalesOrderLines(BLRequestContext request, string headCode)
		{
			if (Database.MobileTransactionLines == null) { return new List<SalesOrderLine>(); }
			var salesOrderLines = new List<SalesOrderLine>();
			var transactionLines = Database.MobileTransactionLines.Where(l => l.HeadCode == headCode).ToList();

			foreach (var line in transactionLines)
			{
				var item = Database.Items.FirstOrDefault(i => i.ItemCode == line.ItemCode);				
				var salesOrderLine = new SalesOrderLine()
				{
					ItemTrans = item,
					ItemCode = line.ItemCode,
					ItemsPerUnit = item.SalesUnitMsr,
					LineNumber = 0,
					Unit = item.SalesUnit,
					UoMEntry = line.UoMAbsEntry,
					WarehouseCode = line.WHCode
				};
				salesOrderLines.Add(salesOrderLine);
			}
			return salesOrderLines;
		}

		/// <summary>
		/// With isBasedOnPO set, it picks the free receipt PO heads; otherwise, it
		/// picks goods-receipt heads based on DocTypeNNM1.
		/// </summary>
		public List<GoodsReceiptPO> GetMobileTransactionsConvertedToGoodsReceipts(BLRequestContext request, bool isBasedOnPO)
		{
			// Because && binds tighter than ||, a head qualifies in one of two ways. With
			// isBasedOnPO, it must be a GoodsReceiptPO head where none of its lines has
			// BaseDocEntry > 0 with a PurchaseOrder or APReserveInvoice base. Without it, any
			// GoodsReceipt head qualifies.
			var goodsReceipts = new List<GoodsReceiptPO>();
			if (Database.MobileTransactionHeads != null)
			{
				foreach (var head in Database.MobileTransactionHeads.Where(h => h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open ||
					h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
				{
					//Free GRPO: receipt PO heads based on no purchase order or reserve invoice (a free receipt's lines name no base document entry)
					if (isBasedOnPO && head.DocType == VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO && !Database.MobileTransactionLines.Any(l => l.HeadCode == head.Code && l.BaseDocEntry > 0 && (l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.PurchaseOrder || l.BaseDocType == VVDocumentType.VVDocumentTypeEnum.APReserveInvoice)) ||
						//GRPO Based on GIFS
						!isBasedOnPO && head.DocType == VVDocumentType.VVDocumentTypeEnum.GoodsReceipt)
					{
						// SingleOrDefault with ?. leaves CardName null when no partner matches the
						// CardCode. It still throws when more than one partner matches.
						goodsReceipts.Add(new GoodsReceiptPO()
						{
							CardCode = head.CardCode,
							// A goods receipt has no business partner.
							CardName = Database.BusinessPartners.SingleOrDefault(p => p.CardCode == head.CardCode)?.CardName,
							HeadCode = head.Code,
							POI = head.POI,
							FolioNumberFrom = head.FolioNumberFrom,
							FolioNumberTo = head.FolioNumberTo,
							DocDate = head.PostingDate,
							DocDueDate = head.PostingDate,
							LineCount = Database.MobileTransactionLines.Count(l => (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open ||
								l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess) && l.HeadCode == head.Code),
							Remarks = head.Remarks
						});
						// This drops receipts with no Open or ReadyToProcess lines, using
						// LineCount rather than LineCountOpen.
						goodsReceipts.RemoveAll(o => o.LineCount < 1);
					}
				}
			}
			return goodsReceipts;
		}

		/// <summary>
		/// Mirrors the delivery line method but reads the purchase unit fields, PurchaseUnit and
		/// PurchaseItemPerUnit, instead of the sales ones. It also sets UoMCode.
		/// </summary>
		public List<GoodsReceiptPOLine> GetMobileTransactionsConvertedToGoodsReceiptLines(BLRequestContext request, string headCode)
		{
			if (Database.MobileTransactionLines == null) { return new List<GoodsReceiptPOLine>(); }
			var lines = new List<GoodsReceiptPOLine>();
			var transactionLines = Database.MobileTransactionLines.Where(l => l.HeadCode == headCode).ToList();
			foreach(var line in transactionLines)
			{
				var item = Database.Items.FirstOrDefault(i => i.ItemCode == line.ItemCode);
				// Quantity is the sum of this line's matching entries, so a line with no entries
				// gets 0.
				var grpoLine = new GoodsReceiptPOLine()
				{
					Item = item,
					ItemCode = line.ItemCode,					
					ItemName = item.ItemName,
					ItemsUnitMsr = item.PurchaseItemPerUnit,
					LineNumber = 0,
					ManageBatchNumbers = item.ManageBatchNumbers,
					ManageSerialNumbers = item.ManageSerialNumbers,
					TransactionHeadCode = line.HeadCode,
					TransactionLineCode = line.Code,
					Quantity = Database.MobileTransactionEntries.Where(l => l.ItemCode == line.ItemCode && l.HeadCode == line.HeadCode && l.LineCode == line.Code).Sum(l => l.Quantity),
					Unit = item.PurchaseUnit,
					UoMCode = line.UoMCode,
					UoMEntry = line.UoMAbsEntry,
					WarehouseCode = line.WHCode
				};
				lines.Add(grpoLine);
			}
			return lines;
		}
		
		/// <summary>
		/// Every open or ready GoodsIssue head qualifies, with no base document check. No business
		/// partner fields are set.
		/// </summary>
		public List<GoodsIssue> GetMobileTransactionsConvertedToGoodsIssues(BLRequestContext request)
		{
			var goodsIssues = new List<GoodsIssue>();
			if (Database.MobileTransactionHeads != null)
			{
				//Open Goods Issue
				foreach (var head in Database.MobileTransactionHeads.Where(h => h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open ||
					h.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess))
				{
					if (head.DocType == VVDocumentType.VVDocumentTypeEnum.GoodsIssue)
					{
						goodsIssues.Add(new GoodsIssue()
						{
							HeadCode = head.Code,
							DocDate = head.PostingDate,
							DocDueDate = head.PostingDate,
							LineCount = Database.MobileTransactionLines.Count(l => (l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.Open ||
								l.TransactionStatus == VVTransactionStatus.VVTransactionStatusEnum.ReadyToProcess) && l.HeadCode == head.Code),
							Remarks = head.Remarks
						});
						// This drops goods issues that have no Open or ReadyToProcess lines.
						goodsIssues.RemoveAll(i => i.LineCount < 1);
					}
				}
			}
			return goodsIssues;
		}
	}
}
