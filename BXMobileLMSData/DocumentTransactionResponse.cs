namespace BXMobileLMSData
{
    public class DocumentTransactionResponse
    {
    }
}
