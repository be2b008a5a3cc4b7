namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Document types of the mobile transactions and of the documents they are based on. The
    /// values are the object types the service takes; kinds of mobile transaction that post the
    /// same object get numbers of their own.
    /// </summary>
    public class VVDocumentType
    {
        public enum VVDocumentTypeEnum
        {
            None = -1,
            ARInvoice = 13,
            CreditNote = 14,
            Delivery = 15,
            SalesReturn = 16,
            SalesOrder = 17,
            APReserveInvoice = 18,
            A_P_Credit_Memo = 19,
            GoodsReceiptPO = 20,
            GoodsReturn = 21,
            PurchaseOrder = 22,
            GoodsReceipt = 59,
            GoodsIssue = 60,
            Warehouse = 64,
            StockTransfer = 67,
            PickList = 156,
            ProductionOrder = 202,
            IssueForProduction = 1060,
            ReceiptFromProduction = 1059,
            ReturnComponents = 2059,
            InventoryTransferRequest = 1250000001,
            SalesReturnRequest = 234000031,
            GoodsReturnRequest = 234000032,
        }

        public static int ToInt(VVDocumentTypeEnum docType)
        {
            return (int)docType;
        }

        public static VVDocumentTypeEnum ToEnum(int docType)
        {
            return (VVDocumentTypeEnum)docType;
        }
    }
}
