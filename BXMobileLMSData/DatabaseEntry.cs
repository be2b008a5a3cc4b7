namespace BXMobileLMSData
{
    /// <summary>A company database the service can work on.</summary>
    public class DatabaseEntry
    {
        public string DatabaseName { get; set; }
        public string CompanyName { get; set; }
    }
}
