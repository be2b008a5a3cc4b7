namespace BXMobileLMSData
{
    /// <summary>A file (sound) the service holds for a company database.</summary>
    public class FileEntry
    {
        public string FileName { get; set; }
    }
}
