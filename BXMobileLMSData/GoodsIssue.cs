using System;

namespace BXMobileLMSData
{
    /// <summary>
    /// A goods issue being prepared as a mobile transaction (HeadCode).
    /// </summary>
    public class GoodsIssue
    {
        public int DocEntry { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime DocDueDate { get; set; }
        public string HeadCode { get; set; }
        public int LineCount { get; set; }
        public string Remarks { get; set; }
        public string UIDocDate { get; set; }
        public string UIHeadCode { get; set; }
        public string UILineCount { get; set; }
        public string UIRemarks { get; set; }
    }
}
