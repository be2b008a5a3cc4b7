namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Type of the document a pick list line comes from, as its object type. Names after the
    /// first of a line are other spellings the callers use for the same type.
    /// </summary>
    public class VVPickListBaseObjectType
    {
        public enum VVPickListBaseObjectTypeEnum
        {
            Invoice = 13, VVPickListBaseObjectTypeReserveInvoice = Invoice,
            Delivery = 15,
            SalesOrder = 17, VVPickListBaseObjectTypeSalesOrder = SalesOrder,
            ProductionOrder = 202, VVPickListBaseObjectTypeProductionOrder = ProductionOrder,
            StockTransferRequest = 1250000001, VVPickListBaseObjectTypeStockTransferRequest = StockTransferRequest,
            ReturnRequest = 234000031,
        }
    }
}
