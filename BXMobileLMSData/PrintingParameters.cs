using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>A label print job: item labels (item, batch or serial, quantity) or bin location labels chosen by a bin code mask.</summary>
    public class PrintingParameters
    {
        public VVLabelType.VVLabelTypeEnum LabelType { get; set; }
        public string PrinterCode { get; set; }
        public string LayoutSet { get; set; }
        public int Copies { get; set; }
        public int BranchID { get; set; }
        public string ItemCode { get; set; }
        public string BatchNumber { get; set; }
        public string SerialNumber { get; set; }
        public decimal Quantity { get; set; }
        public string BinCodeMask { get; set; }
    }
}
