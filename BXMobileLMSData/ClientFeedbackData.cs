namespace BXMobileLMSData
{
    /// <summary>What the client reports about itself when the company takes part in the usability program.</summary>
    public class ClientFeedbackData
    {
        public string AddonVersion { get; set; }
        public string DotNetVersionNumber { get; set; }
        public string OsVersionNumber { get; set; }
        public string Resolution { get; set; }
        public string Language { get; set; }
    }
}
