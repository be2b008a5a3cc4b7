using System;
using System.Collections.Generic;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// A pick list. PickerEmpID is the employee who took it; SBBLineCountOpen counts the
    /// serial/batch/bin rows of its lines still to pick.
    /// </summary>
    public class PickList
    {
        public int AbsEntry { get; set; }
        public DateTime PickDate { get; set; }
        public string Remarks { get; set; }
        public VVPickStatus.VVPickStatusEnum Status { get; set; }
        public int PickerEmpID { get; set; }
        public int SBBLineCountOpen { get; set; }
        public List<PickListLine> Lines { get; set; }
    }
}
