/*
 * Describes the stock on hand of one item in one bin, keeping raw values next to UI-prefixed
 * strings for display. The batch, serial and normal subclasses share this base. XmlSerializer
 * learns about those subclasses through the XmlInclude attributes, so a list typed as the base can
 * serialize mixed rows. ToBinLocationStocks widens a list of one subclass to the base type, so it
 * can go where a base list is expected.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BXMobileLMSData
{
    // A list of stocks may hold the batch, serial and normal kinds (ToBinLocationStocks); the data
    // repeater writes its rows as XML.
    [XmlInclude(typeof(BinLocationStockBatch)), XmlInclude(typeof(BinLocationStockSerial)), XmlInclude(typeof(BinLocationStockNormal))]
    public class BinLocationStock
    {
        public int BatchInternalNumber { get; set; }
        public string BatchNumber { get; set; }
        public int BinInternalNumber { get; set; }
        public string BinLocationCode { get; set; }
        public int FrozenByDocument { get; set; }
        public bool IsFrozen { get; set; }
        /// <summary>
        /// Item and the plain ItemCode and ItemName are set independently, and nothing in this
        /// class keeps them in step.
        /// </summary>
        public Item Item { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public ItemType ItemType { get; set; }
        public decimal OnHandQuantity { get; set; }
        public decimal QuantityMultiplier { get; set; }
        public bool Rejected { get; set; }
        public int SalesOrderDocEntry { get; set; }
        public int SerialInterNumber { get; set; }
        public string SerialNumber { get; set; }
        public string TransactionEntryCode { get; set; }
        public string UIBatchSerial { get; set; }
        public string UIBinLocationCode { get; set; }
        public string UIItemCode { get; set; }
        public string UIOnHandQuantity { get; set; }
        public string UIRejected { get; set; }
        public string UIUoM { get; set; }
        public string UoM { get; set; }
        public int UoMEntry { get; set; }
        public string WarehouseCode { get; set; }

        /// <summary>
        /// ConvertAll returns a new list with the same count and order, and the generic constraint
        /// means the cast always succeeds. The elements are the same objects, so a change made
        /// through either list shows in both. A null list throws, because ConvertAll is called on
        /// it.
        /// </summary>
        public static List<BinLocationStock> ToBinLocationStocks<T>(List<T> stocks) where T : BinLocationStock
        {
            return stocks.ConvertAll(stock => (BinLocationStock)stock);
        }
    }
}
