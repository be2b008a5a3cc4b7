/*
 * Models a bin stock row for a batch-managed item by adding the batch's attributes, details,
 * dates, location and display number to BinLocationStock.
 */
using System;

namespace BXMobileLMSData
{
    public class BinLocationStockBatch : BinLocationStock
    {
        public string BatchAttribute1 { get; set; }
        public string BatchAttribute2 { get; set; }
        public string BatchDetails { get; set; }
        public DateTime BatchExpiryDate { get; set; }
        public DateTime BatchManufacturingDate { get; set; }
        public string Location { get; set; }
        public string UIBatchNumber { get; set; }
    }
}
