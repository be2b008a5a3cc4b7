/*
 * Holds the header of an inventory counting document: DocEntry and DocNum, count date, counting
 * type, status, two counters and comments. The UI-prefixed strings hold the display form of these
 * values. Because Open is 0, a new instance whose Status is never set reads as Open, and
 * CountingType likewise defaults to Static.
 */
using System;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    public class InventoryCounting
    {
        public string Comments { get; set; }
        public DateTime CountDate { get; set; }
        public VVCountingType.VVCountingTypeEnum CountingType { get; set; }
        public int DocEntry { get; set; }
        public int DocNum { get; set; }
        public string InventoryCounter1 { get; set; }
        public string InventoryCounter2 { get; set; }
        public VVDocumentStatus.VVDocumentStatusEnum Status { get; set; }
        public string UICountDateTime { get; set; }
        public string UICountType { get; set; }
        public string UICounter { get; set; }
        public string UIDocNum { get; set; }
        public string UIRemarks { get; set; }
    }
}
