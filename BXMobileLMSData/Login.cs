namespace BXMobileLMSData
{
    /// <summary>The login a document transaction is submitted under.</summary>
    public class Login
    {
    }
}
