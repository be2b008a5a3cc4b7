/*
 * Models a bin stock row for one serial-managed unit by adding the serial's attributes, details,
 * dates, location and display number to BinLocationStock.
 */
using System;

namespace BXMobileLMSData
{
    public class BinLocationStockSerial : BinLocationStock
    {
        public string Location { get; set; }
        public string SerialAttribute1 { get; set; }
        public string SerialAttribute2 { get; set; }
        public string SerialDetails { get; set; }
        public DateTime SerialExpiryDate { get; set; }
        public DateTime SerialManufacturingDate { get; set; }
        public string UISerialNumber { get; set; }
    }
}
