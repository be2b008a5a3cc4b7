/*
 * Describes a move of a quantity of one item from a bin in one warehouse to a bin in another
 * warehouse. Each bin is named both by internal number and by code. The batch, serial and normal
 * subclasses add the data that identifies the stock being moved, and the UI-prefixed strings hold
 * display text.
 */
namespace BXMobileLMSData
{
    public class BinStockTransfer
    {
        public string CardCode { get; set; }
        public int FromBinInternalNumber { get; set; }
        public string FromBinLocationCode { get; set; }
        public string FromWarehouseCode { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public ItemType ItemType { get; set; }
        public decimal QtyMultiplier { get; set; }
        public decimal Quantity { get; set; }
        public int ToBinInternalNumber { get; set; }
        public string ToBinLocationCode { get; set; }
        public string ToWarehouseCode { get; set; }
        public string UIFromBinLocationCode { get; set; }
        public string UIQuantity { get; set; }
        public string UIToBinLocationCode { get; set; }
        public string UoM { get; set; }
    }
}
