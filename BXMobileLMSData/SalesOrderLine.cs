using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// Line of a sales order. PreparedForTransfer is what is prepared for transfer to the
    /// order's warehouse; DistNumber, BinCode and BinNumber name the batch and bin of a line
    /// split for a batch transfer.
    /// </summary>
    public class SalesOrderLine : SalesDocumentLineBase
    {
        public Item ItemTrans { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public int UoMEntry { get; set; }
        public VVLineStatus.VVLineStatusEnum LineStatus { get; set; }
        public decimal PreparedForTransfer { get; set; }
        public string DistNumber { get; set; }
        public string BinCode { get; set; }
        public int BinNumber { get; set; }
        public string SpecialBinCode { get; set; }

        protected override bool IsSameLine(SalesDocumentLineBase other)
        {
            var line = other as SalesOrderLine;
            return line != null && base.IsSameLine(other) && PreparedForTransfer == line.PreparedForTransfer &&
                   DistNumber == line.DistNumber && BinCode == line.BinCode && LineStatus == line.LineStatus;
        }
    }
}
