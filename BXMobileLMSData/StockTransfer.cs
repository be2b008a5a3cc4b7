using System;
using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>
    /// An inventory transfer request (or a drafted transfer of a strategy). Pending counts the
    /// lines with transfers prepared and not yet posted. The UI* members hold the display values
    /// the screens fill in and bind to by name.
    /// </summary>
    public class StockTransfer
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public string CardCode { get; set; }
        public DateTime DueDate { get; set; }
        public string Comments { get; set; }
        public int LineCountOpen { get; set; }
        public int Pending { get; set; }
        public bool AvailableStocksInWarehouseForLines { get; set; }

        public string UIDocNum { get; set; }
        public string UIDueDate { get; set; }
        public string UILineCount { get; set; }
        public string UITransferred { get; set; }
        public string UIRemarks { get; set; }
        public bool UIAvailableStocksInWarehouseForLines { get; set; }

        /// <summary>The draft as a transfer request; null for null.</summary>
        public static StockTransfer GetFromDraft(DocumentDraft draft)
        {
            if (draft == null)
                return null;
            return new StockTransfer
            {
                DocEntry = draft.DocEntry,
                DocNum = draft.DocNum,
                CardCode = draft.CardCode,
                DueDate = draft.DocDueDate,
                Comments = draft.Comments,
                LineCountOpen = draft.LineCountOpen,
                Pending = draft.Pending,
                AvailableStocksInWarehouseForLines = draft.AvailableStocksInWarehouseForLines
            };
        }

        /// <summary>A page of drafts (DocumentDrafts) as a page of transfer requests (StockTransferRequests); null for null.</summary>
        public static PagingResult GetFromDrafts(PagingResult drafts)
        {
            if (drafts == null)
                return null;
            List<StockTransfer> requests = null;
            if (drafts.DocumentDrafts != null)
                requests = drafts.DocumentDrafts.ConvertAll(GetFromDraft);
            return new PagingResult { TotalResultCount = drafts.TotalResultCount, StockTransferRequests = requests };
        }
    }
}
