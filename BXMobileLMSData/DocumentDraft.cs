using System;

namespace BXMobileLMSData
{
    /// <summary>
    /// Head of a draft document (e.g. a stock transfer drafted by a strategy); read into a
    /// StockTransfer by StockTransfer.GetFromDraft.
    /// </summary>
    public class DocumentDraft
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public string CardCode { get; set; }
        public DateTime DocDueDate { get; set; }
        public string Comments { get; set; }
        public int LineCountOpen { get; set; }
        public int Pending { get; set; }
        public bool AvailableStocksInWarehouseForLines { get; set; }
        public BXMobileLMSData.Enums.VVInventoryTransferType.VVInventoryTransferTypeEnum TransferType { get; set; }
    }
}
