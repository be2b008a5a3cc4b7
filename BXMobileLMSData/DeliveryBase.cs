using System;

namespace BXMobileLMSData
{
    /// <summary>
    /// Head of a sales document a return is based on: a delivery (sales return) or an A/R invoice
    /// (credit note). PreparedForReturnLineCount counts the lines with prepared return transactions;
    /// HeadCode is the mobile transaction head of a delivery created on the device. The UI* members
    /// hold the display values the screens fill in and bind to by name.
    /// </summary>
    public class DeliveryBase
    {
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public DateTime DocDueDate { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string Remarks { get; set; }
        public int LineCountOpen { get; set; }
        public int PreparedForReturnLineCount { get; set; }
        public string HeadCode { get; set; }

        public string UICustomer { get; set; }
        public string UIDocNum { get; set; }
        public string UIDueDate { get; set; }
        public string UIRemarks { get; set; }
    }
}
