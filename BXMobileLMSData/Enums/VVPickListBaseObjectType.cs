namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Type of the document a pick list line comes from, as its object type.
    /// </summary>
    public class VVPickListBaseObjectType
    {
        public enum VVPickListBaseObjectTypeEnum
        {
            Invoice = 13,
            Delivery = 15,
            SalesOrder = 17,
            ProductionOrder = 202,
            StockTransferRequest = 1250000001,
            ReturnRequest = 234000031,
        }
    }
}
