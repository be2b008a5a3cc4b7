namespace BXMobileLMSData
{
    /// <summary>A user field value sent with a document, kept as text; Type names how to read Value back.</summary>
    public class UserFieldNamedParameter
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
