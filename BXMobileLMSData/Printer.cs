/*
 * Describes a printer by code and description, with a description for display.
 */
namespace BXMobileLMSData
{
    public class Printer
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string UIDescription { get; set; }
    }
}
