namespace BXMobileLMSData
{
    /// <summary>A goods return request: a purchase document whose lines are returned to the supplier.</summary>
    public class GoodsReturnRequest : PurchaseDocumentBase
    {
    }
}
