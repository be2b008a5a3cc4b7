using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>
    /// One page of a document or item search: the list of the kind searched for is filled, the
    /// others stay null. TotalResultCount counts the matches on all pages.
    /// </summary>
    public class PagingResult
    {
        public int TotalResultCount { get; set; }

        public List<Item> Items { get; set; }
        public List<PurchaseDocumentBase> PurchaseDocuments { get; set; }
        public List<SalesDocumentBase> SalesDocuments { get; set; }
        public List<ARInvoice> ARInvoices { get; set; }
        public List<Delivery> Deliveries { get; set; }
        public List<PickList> PickLists { get; set; }
        public List<ProductionOrder> ProductionOrders { get; set; }
        public List<InventoryCounting> InventoryCountingDocuments { get; set; }
        public List<StockTransfer> StockTransferRequests { get; set; }
        /// <summary>Drafts of GetOpenDocumentDrafts; StockTransfer.GetFromDrafts turns them into StockTransferRequests.</summary>
        public List<DocumentDraft> DocumentDrafts { get; set; }
    }
}
