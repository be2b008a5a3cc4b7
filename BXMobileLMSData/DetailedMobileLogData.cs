using System;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// One row of the detailed mobile log, written when Configuration.DetailedMobileLog is on: who
    /// did what (Module, Action) on which document line, item, batch or serial and bin, and when.
    /// </summary>
    public class DetailedMobileLogData
    {
        public string Module { get; set; }
        public string Action { get; set; }
        public int EmployeeID { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan Time { get; set; }
        public int Second { get; set; }

        public VVDocumentType.VVDocumentTypeEnum DocType { get; set; }
        public int DocEntry { get; set; }
        public int DocLine { get; set; }
        public string DocNum { get; set; }
        public VVDocumentType.VVDocumentTypeEnum BaseDocType { get; set; }
        public int BaseDocEntry { get; set; }
        public int BaseDocLine { get; set; }
        public string BaseDocNum { get; set; }
        public VVDocumentType.VVDocumentTypeEnum CreatedDocType { get; set; }
        public int CreatedDocEntry { get; set; }

        public string ItemCode { get; set; }
        public bool ManageBatchNumbers { get; set; }
        public bool ManageSerialNumbers { get; set; }
        public string BatchSerial { get; set; }
        public decimal Quantity { get; set; }
        public string WarehouseCode { get; set; }
        public string BinCode { get; set; }
        public string WarehouseCodeTo { get; set; }
        public string BinCodeTo { get; set; }
    }
}
