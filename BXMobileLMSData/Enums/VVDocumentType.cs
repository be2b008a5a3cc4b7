namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// Document types of the mobile transactions and of the documents they are based on. The
    /// values are the object types the service takes; kinds of mobile transaction that post the
    /// same object get numbers of their own. Names after the first of a line are other spellings
    /// the callers use for the same type.
    /// </summary>
    public class VVDocumentType
    {
        public enum VVDocumentTypeEnum
        {
            None = -1, NotSet = None, Undefined = None, Unknown = None, VVDocumentTypeNone = None, VVDocumentTypeUndefined = None,
                VVDocumentType_Undefined = None, vvdtNoDocumentType = None, DocTypeUnknown = None, VVDocumentTypeEnum_Default = None,
                BaseDocumentEnum = None, DocTypeNNM1 = None, amiUndefined = None, BaseDocTypeGoodsIssue = None,
            ARInvoice = 13, Invoice = ARInvoice, A_R_Invoice = ARInvoice, VVARInvoice = ARInvoice, SalesInvoice = ARInvoice,
                MarketingDocument = ARInvoice, VVDocumentTypeAPInvoice = ARInvoice,
            ARReserveInvoice = ARInvoice, ReserveInvoice = ARInvoice, VVDocumentTypeARReserveInvoice = ARInvoice,
            CreditNote = 14, CreditNotes = CreditNote, A_R_Credit_Memo = CreditNote, VVDocumentTypeAPCreditNote = CreditNote,
            Delivery = 15, DELIVERY = Delivery, DeliveryNote = Delivery, VVDocumentTypeDelivery = Delivery, OutgoingDelivery = Delivery,
                StockDelivery = Delivery, DocTypeOutgoingGoods = Delivery, SalesMobileTransactionEnum = Delivery, Receipt = Delivery,
                BatchNumberSerialNumberTransferIssueCardCode = Delivery,
            SalesReturn = 16, RETURN = SalesReturn, SalesReturns = SalesReturn, Delivery_Return = SalesReturn, StockDeliveryReturn = SalesReturn,
            SalesOrder = 17, SALES_ORDER = SalesOrder, Order = SalesOrder, VVDocumentTypeSalesOrder = SalesOrder, WESOrder = SalesOrder,
                ModifySALES_ORDER = SalesOrder, VVDocumentTypeEnumInventoryGenEntry = SalesOrder,
                BatchNumberSerialNumberTransferIssues = SalesOrder,
            APReserveInvoice = 18, amiAPReserveInvoice = APReserveInvoice, VVDocumentTypePurchaseAPReserveInvoice = APReserveInvoice,
            A_P_Credit_Memo = 19,
            GoodsReceiptPO = 20, goodsReceiptPO = GoodsReceiptPO, VVDocumentTypeGoodsReceiptPO = GoodsReceiptPO, VVDocumentType_GoodsReceiptPO = GoodsReceiptPO,
                VVDocumentTypeEnum_GoodsReceiptPO = GoodsReceiptPO, amiGoodsReceiptPO = GoodsReceiptPO, eIGoodsReceiptPO = GoodsReceiptPO,
                GoodsReceiptTransaction = GoodsReceiptPO, VVDocumentTypePurchaseDeliveryNote = GoodsReceiptPO,
                VVDocumentTypeEnum_FreeGoodsReceiptPO = GoodsReceiptPO, VVDocumentTypeFreeForm = GoodsReceiptPO,
            GoodsReturn = 21, VVDocumentTypeEnum_GoodsReturn = GoodsReturn, eIGoodsReturn = GoodsReturn, VVDocumentTypePurchaseReturn = GoodsReturn,
            PurchaseOrder = 22, purchaseOrder = PurchaseOrder, VVDocumentTypePurchaseOrder = PurchaseOrder, VVDocumentTypeEnum_PurchaseOrder = PurchaseOrder,
                VVDocumentTypePO = PurchaseOrder,
            GoodsReceipt = 59, GOODS_RECEIPT = GoodsReceipt, goodsReceipt = GoodsReceipt, VVDocumentTypeGoodsReceipt = GoodsReceipt,
                VVDocumentTypeEnum_GoodsReceipt = GoodsReceipt,
            GoodsIssue = 60, vvdtGoodsIssue = GoodsIssue, VVDocumentTypeGoodsIssue = GoodsIssue, INVENTORY_GOODS_ISSUE = GoodsIssue,
                VVDocumentTypeMobileTransaction = GoodsIssue, Mobile = GoodsIssue,
            Warehouse = 64,
            StockTransfer = 67, BIN_STOCK_TRANSFER = StockTransfer, BinStockTransfer = StockTransfer, BatchStockTransfer = StockTransfer,
                STInvNormalTransfer = StockTransfer, StockTransferInput = StockTransfer, VVDocumentTypeInventoryTransfer = StockTransfer,
                VVDocumentTypeInventoryTransferNormal = StockTransfer, VVDocumentTypeEnumInventoryTransferDraft = StockTransfer,
                StockTransferWHLine = StockTransfer, Shipping = StockTransfer, PurchaseRequestInBatches = StockTransfer,
                ServiceDocument = StockTransfer, Stock = StockTransfer, VVDocumentTypeStockTransfer = StockTransfer,
            PickList = 156, Picking = PickList,
            ProductionOrder = 202, PRODUCTION_ORDER = ProductionOrder, ProductionOrders = ProductionOrder, ProductionOrderLine = ProductionOrder,
                Production = ProductionOrder, ProductionOrderIssueForProduction = ProductionOrder, ProductionIssue = ProductionOrder,
                MobileProductionOrder = ProductionOrder, BXMProductionOrder = ProductionOrder,
            IssueForProduction = 1060, ISSUE_FOR_PRODUCTION = IssueForProduction, InternalTransaction = IssueForProduction,
                InventoryTransferRequestInventoryTransfer = IssueForProduction, MobileTransaction = IssueForProduction,
                SingleSelectionOfProduction = IssueForProduction, StockProductionIssue = IssueForProduction, EmployeeProdIssue = IssueForProduction,
            ReceiptFromProduction = 1059, RECEIPT_FROM_PRODUCTION = ReceiptFromProduction, ReceiptFromProductions = ReceiptFromProduction,
                Custom_ReceiptFromProduction = ReceiptFromProduction, ReceiptByProduct = ReceiptFromProduction, ERROR = ReceiptFromProduction,
                PreparationDeliveryNotePacking = ReceiptFromProduction, RecordsOfGoodsReceipt = ReceiptFromProduction,
                EmployeeProdComp = ReceiptFromProduction, Invalid = ReceiptFromProduction,
            ReturnComponents = 2059, RETURN_COMPONENTS = ReturnComponents, ReturnHandWithSerialForProdOrder = ReturnComponents,
            InventoryTransferRequest = 1250000001, BinStockTransferRequest = InventoryTransferRequest,
                VVDocumentTypeStockTransferRequest = InventoryTransferRequest, ModiaStrategy = InventoryTransferRequest,
            SalesReturnRequest = 234000031, RETURN_REQUEST = SalesReturnRequest, RetReq = SalesReturnRequest, CanceledGoodsReturnRequest = SalesReturnRequest,
            GoodsReturnRequest = 234000032, VVDocumentTypeEnum_GoodsReturnRequest = GoodsReturnRequest,
                VVDocumentTypePurchaseReturnRequest = GoodsReturnRequest,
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
