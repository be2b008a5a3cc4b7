using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// A serial, batch and bin row (row PK2LineNum) of pick list line LineNumber: what is planned,
    /// picked and still released at one bin (BinInternalNumber below 0: a warehouse without bins)
    /// for one batch or serial. The *Trans members carry values of the line; the UI* members hold
    /// the display values the picking screen binds to by name.
    /// </summary>
    public class PickListLineSerBatBin
    {
        public int AbsEntry { get; set; }
        public int LineNumber { get; set; }
        public int PK2LineNum { get; set; }
        public int VisualOrder { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string WarehouseCode { get; set; }
        public string BinCode { get; set; }
        public int BinInternalNumber { get; set; }
        public string AlternativeSortCode { get; set; }
        public string BatchNumber { get; set; }
        public string SerialNumber { get; set; }
        public int SerialBatchSysNumber { get; set; }
        public VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum ManagementMethod { get; set; }
        public string UoM { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal PickedQuantity { get; set; }
        public decimal ReleasedQuantity { get; set; }
        public VVPickStatus.VVPickStatusEnum Status { get; set; }
        public string StatusForOrdering { get; set; }
        public bool AllowNegativeEntry { get; set; }
        public bool IsDummy { get; set; }

        public VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum BaseObjectTypeTrans { get; set; }
        public int OrderEntryTrans { get; set; }
        public int OrderRowTrans { get; set; }

        /// <summary>On a merged serial row: the serial rows merged into it and their picked and planned totals.</summary>
        public List<PickListLineSerBatBin> MergedSerBatBins { get; set; }
        public decimal MergedPickQuantity { get; set; }
        public decimal MergedPlannedQuantity { get; set; }

        public string UIBaseType { get; set; }
        public string UIBatchNumber { get; set; }
        public string UIBinCode { get; set; }
        public string UIDocLineNumber { get; set; }
        public string UIItem { get; set; }
        public string UILineNumber { get; set; }
        public string UIQuantityDetails { get; set; }
        public string UIStatusString { get; set; }

        /// <summary>
        /// Replaces the serial rows of each pick list line, item, warehouse and bin by one merged
        /// row (serial, row number and system number -1) that sums their quantities and keeps them
        /// in MergedSerBatBins; its status is theirs when they share one, else partially picked.
        /// Other rows are kept as they are, in their order.
        /// </summary>
        public static List<PickListLineSerBatBin> MergeSerialsByItemCodeAndBinLocation(List<PickListLineSerBatBin> sbbs)
        {
            var result = new List<PickListLineSerBatBin>();
            foreach (var sbb in sbbs)
            {
                if (sbb.ManagementMethod != VVPickListBinManagementMethod.VVPickListBinManagementMethodEnum.SerialNumbers)
                {
                    result.Add(sbb);
                    continue;
                }
                var merged = result.FirstOrDefault(m => m.MergedSerBatBins != null && m.AbsEntry == sbb.AbsEntry && m.LineNumber == sbb.LineNumber &&
                                                        m.ItemCode == sbb.ItemCode && m.WarehouseCode == sbb.WarehouseCode && m.BinInternalNumber == sbb.BinInternalNumber);
                if (merged == null)
                {
                    merged = (PickListLineSerBatBin)sbb.MemberwiseClone();
                    merged.SerialNumber = "-1";
                    merged.PK2LineNum = -1;
                    merged.SerialBatchSysNumber = -1;
                    merged.PlannedQuantity = merged.PickedQuantity = merged.ReleasedQuantity = 0;
                    merged.MergedSerBatBins = new List<PickListLineSerBatBin>();
                    result.Add(merged);
                }
                else if (merged.Status != sbb.Status)
                {
                    merged.Status = VVPickStatus.VVPickStatusEnum.PartiallyPicked;
                }
                merged.MergedSerBatBins.Add(sbb);
                merged.PlannedQuantity += sbb.PlannedQuantity;
                merged.PickedQuantity += sbb.PickedQuantity;
                merged.ReleasedQuantity += sbb.ReleasedQuantity;
                merged.MergedPlannedQuantity = merged.PlannedQuantity;
                merged.MergedPickQuantity = merged.PickedQuantity;
            }
            return result;
        }
    }
}
