namespace BXMobileLMSData
{
    public class DocumentTransaction
    {
    }
}
