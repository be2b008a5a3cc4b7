using System.Collections.Generic;

namespace BXMobileLMSData
{
    /// <summary>A package of a delivery with the items packed in it.</summary>
    public class DeliveryPackage
    {
        public int DocEntry { get; set; }
        public int PackageNum { get; set; }
        public string PackageTyp { get; set; }
        public List<ItemInPackage> ItemsInPackage { get; set; }

        public string UIPackageNum { get; set; }
        public string UIPackageTyp { get; set; }
        public string UIPackageLineCount { get; set; }
    }
}
