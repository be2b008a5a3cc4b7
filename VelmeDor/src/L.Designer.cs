namespace VelmeDor {
    /// <summary>
    ///  A strongly-typed resource classes, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "4.858.5549.19504")]  // Version=4.858.5549.19504
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class L {
        
        public static global::System.Resources.ResourceManager _resourceManager;

        private static object _internalSyncObject;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        public L() {
        }

        /// <summary>An empty object for locking purposes.</summary>        
        public static object InternalSyncObject {
            get {
                if (object.ReferenceEquals(_internalSyncObject, null)) {
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                
                bool shouldLock = (object.ReferenceEquals(_resourceManager, null)) ? true : false;

                // Double-Checked locking pattern, used for common resource access.
                if (shouldLock) {
                    global::System.Threading.Monitor.Enter(global::VelmeDor.L.InternalSyncObject);
                    try {
                        // Repeat check.
                        shouldLock = (object.ReferenceEquals(_resourceManager, null)) ? true : false;

                        if (shouldLock) {
                            global::System.Threading.Interlocked.Exchange<global::System.Resources.ResourceManager>(ref _resourceManager, new global::System.Resources.ResourceManager("VelmeDor.L", typeof(global::VelmeDor.L).Assembly));
                        }
                    }
                    finally {
                        global::System.Threading.Monitor.Exit(global::VelmeDor.L.InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return global::VelmeDor.L._resourceCulture;
            }
            set {
                global::VelmeDor.L._resourceCulture = value;
            }
        }

        public static string AccountNumberShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("AccountNumberShort", _resourceCulture);
            }
        }

        public static string Add {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Add", _resourceCulture);
            }
        }

        public static string AllItemsArePackedForDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("AllItemsArePackedForDelivery", _resourceCulture);
            }
        }
        
        public static string AllLinesAreClosedForThisPickList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("AllLinesAreClosedForThisPickList", _resourceCulture);
            }
        }

        public static string APReserveInvoiceShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("APReserveInvoiceShort", _resourceCulture);
            }
        }

        public static string APReserveInvoiceVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("APReserveInvoiceVeryShort", _resourceCulture);
            }
        }

        public static string ARInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ARInvoice", _resourceCulture);
            }
        }
        
        public static string ARInvoiceNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ARInvoiceNotFound", _resourceCulture);
            }
        }

        public static string ARReserveInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ARReserveInvoice", _resourceCulture);
            }
        }
        
        public static string ARReserveInvoiceShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ARReserveInvoiceShort", _resourceCulture);
            }
        }

        public static string ARReserveInvoiceVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ARReserveInvoiceVeryShort", _resourceCulture);
            }
        }

        public static string Back {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Back", _resourceCulture);
            }
        }

        public static string BarCodeNotContainBatchNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BarCodeNotContainBatchNumber", _resourceCulture);
            }
        }

        public static string BarCodeNotContainBatchOrSerialNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BarCodeNotContainBatchOrSerialNumber", _resourceCulture);
            }
        }

        public static string BarCodeNotContainItemCode {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BarCodeNotContainItemCode", _resourceCulture);
            }
        }

        public static string BarCodeNotContainSerialNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BarCodeNotContainSerialNumber", _resourceCulture);
            }
        }

        public static string BarCodeNotExistForItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BarCodeNotExistForItem", _resourceCulture);
            }
        }

        public static string Batch {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Batch", _resourceCulture);
            }
        }

        public static string BatchDeliveryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchDeliveryShort", _resourceCulture);
            }
        }

        public static string BatchDetailsShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchDetailsShort", _resourceCulture);
            }
        }

        public static string BatchIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchIDNotFound", _resourceCulture);
            }
        }

        public static string BatchMustBeSameAsRecommendedBatch {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchMustBeSameAsRecommendedBatch", _resourceCulture);
            }
        }

        public static string BatchNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchNumber", _resourceCulture);
            }
        }

        public static string BatchNumberMustBeTheSameAsInTheARInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchNumberMustBeTheSameAsInTheARInvoice", _resourceCulture);
            }
        }
        
        public static string BatchNumberMustBeTheSameAsInTheDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchNumberMustBeTheSameAsInTheDelivery", _resourceCulture);
            }
        }

        public static string BatchNumberNotFoundInList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchNumberNotFoundInList", _resourceCulture);
            }
        }

        public static string BatchNumberShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchNumberShort", _resourceCulture);
            }
        }

        public static string BatchOrSerial {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchOrSerial", _resourceCulture);
            }
        }

        public static string BatchOrSerialNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchOrSerialNotFound", _resourceCulture);
            }
        }

        public static string BatchOrSerialShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchOrSerialShort", _resourceCulture);
            }
        }

        public static string BatchShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchShort", _resourceCulture);
            }
        }

        public static string BatchTransferShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BatchTransferShort", _resourceCulture);
            }
        }

        public static string Bin {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Bin", _resourceCulture);
            }
        }

        public static string BinAttributesShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinAttributesShort", _resourceCulture);
            }
        }

        public static string BinAttributesVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinAttributesVeryShort", _resourceCulture);
            }
        }

        public static string BinCanNotBeDeactivated {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinCanNotBeDeactivated", _resourceCulture);
            }
        }

        public static string BinCode {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinCode", _resourceCulture);
            }
        }

        public static string BinCodeFilterShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinCodeFilterShort", _resourceCulture);
            }
        }

        public static string BinLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocation", _resourceCulture);
            }
        }

        public static string BinLocationFromShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationFromShort", _resourceCulture);
            }
        }

        public static string BinLocationIDIsNotInWarehouse {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationIDIsNotInWarehouse", _resourceCulture);
            }
        }

        public static string BinLocationIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationIDNotFound", _resourceCulture);
            }
        }

        public static string BinLocationIDNotFoundInList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationIDNotFoundInList", _resourceCulture);
            }
        }

        public static string BinLocationMustBeSameAsRecommendedBinLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationMustBeSameAsRecommendedBinLocation", _resourceCulture);
            }
        }

        public static string BinLocationOrItemNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationOrItemNotFound", _resourceCulture);
            }
        }

        public static string BinLocationOrWarehouseIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationOrWarehouseIDNotFound", _resourceCulture);
            }
        }

        public static string BinLocationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationShort", _resourceCulture);
            }
        }

        public static string BinLocationShouldBeInWarehouse {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationShouldBeInWarehouse", _resourceCulture);
            }
        }

        public static string BinLocationStocksNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationStocksNotFound", _resourceCulture);
            }
        }

        public static string BinLocationToShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinLocationToShort", _resourceCulture);
            }
        }

        public static string BinOrItemCode {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinOrItemCode", _resourceCulture);
            }
        }

        public static string BinsAreRestrictedMustSelectFromList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BinsAreRestrictedMustSelectFromList", _resourceCulture);
            }
        }

        public static string BusinessPartnerSelection {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BusinessPartnerSelection", _resourceCulture);
            }
        }

        public static string BusinessPlace {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BusinessPlace", _resourceCulture);
            }
        }

        public static string BusinessPlaceAlreadyAssignedForUser {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BusinessPlaceAlreadyAssignedForUser", _resourceCulture);
            }
        }

        public static string BusinessPlaceSelectionShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("BusinessPlaceSelectionShort", _resourceCulture);
            }
        }
        
        public static string LetterCLabel {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("C", _resourceCulture);
            }
        }

        public static string Camera {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Camera", _resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Cancel", _resourceCulture);
            }
        }

        public static string Choose {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Choose", _resourceCulture);
            }
        }

        public static string ClearLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ClearLine", _resourceCulture);
            }
        }

        public static string ClearPackage {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ClearPackage", _resourceCulture);
            }
        }

        public static string ClientVersion {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ClientVersion", _resourceCulture);
            }
        }

        public static string Closed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Closed", _resourceCulture);
            }
        }

        public static string Company {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Company", _resourceCulture);
            }
        }

        public static string CouldNotClearPreparedPickListLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotClearPreparedPickListLine", _resourceCulture);
            }
        }

        public static string CouldNotConnectToServerPleaseVerifyURL {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotConnectToServerPleaseVerifyURL", _resourceCulture);
            }
        }

        public static string CouldNotCreateSerialNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotCreateSerialNumber", _resourceCulture);
            }
        }

        public static string CouldNotDeleteItemFromInventoryCounting {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeleteItemFromInventoryCounting", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedCreditNotesForARInvoiceLines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedCreditNotesForARInvoiceLines", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedDeliveryLines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedDeliveryLines", _resourceCulture);
            }
        }
        
        public static string CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedDeliveryLinesForSalesOrderLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedDeliveryLinesForSalesOrderLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedGoodsIssueLines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedGoodsIssueLines", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedGoodsReceiptLines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedGoodsReceiptLines", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedMobileTransactionsForDeliveryLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedMobileTransactionsForDeliveryLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedMobileTransactionsForSalesOrderLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedMobileTransactionsForSalesOrderLine", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedProductionOrderLines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedProductionOrderLines", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedSalesOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedSalesOrder", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedSalesReturnsForDeliveryLines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedSalesReturnsForDeliveryLines", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedStockTransferLinesForSalesOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedStockTransferLinesForSalesOrder", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedStockTransferLinesForStockTransferRequest {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedStockTransferLinesForStockTransferRequest", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedStockTransferLinesSerial {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedStockTransferLinesSerial", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForARInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForARInvoice", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForDelivery", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers", _resourceCulture);
            }
        }

        public static string CouldNotGetDatabasesFromServer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotGetDatabasesFromServer", _resourceCulture);
            }
        }

        public static string CouldNotPostDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotPostDelivery", _resourceCulture);
            }
        }

        public static string CouldNotPostGoodsIssue {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotPostGoodsIssue", _resourceCulture);
            }
        }

        public static string CouldNotPostGoodsReceipt {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotPostGoodsReceipt", _resourceCulture);
            }
        }

        public static string CouldNotPostGoodsReceiptPO {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotPostGoodsReceiptPO", _resourceCulture);
            }
        }

        public static string CouldNotPostSalesOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotPostSalesOrder", _resourceCulture);
            }
        }

        public static string CouldNotSetQuantities {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotSetQuantities", _resourceCulture);
            }
        }

        public static string Count {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Count", _resourceCulture);
            }
        }

        public static string CountDate {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CountDate", _resourceCulture);
            }
        }

        public static string CountDateIsInvalid {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CountDateIsInvalid", _resourceCulture);
            }
        }

        public static string Counted {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Counted", _resourceCulture);
            }
        }

        public static string Counter {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Counter", _resourceCulture);
            }
        }

        public static string CounterShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CounterShort", _resourceCulture);
            }
        }

        public static string CountItems {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CountItems", _resourceCulture);
            }
        }

        public static string CountType {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CountType", _resourceCulture);
            }
        }

        public static string CreateBatchSalesOrderShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CreateBatchSalesOrderShort", _resourceCulture);
            }
        }

        public static string CreateDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CreateDelivery", _resourceCulture);
            }
        }

        public static string CreateDeliveryFromScratchShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CreateDeliveryFromScratchShort", _resourceCulture);
            }
        }

        public static string CreateDeliveryFromScratchVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CreateDeliveryFromScratchVeryShort", _resourceCulture);
            }
        }

        public static string CreateGoodsReceiptPOShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CreateGoodsReceiptPOShort", _resourceCulture);
            }
        }

        public static string CreditNote {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CreditNote", _resourceCulture);
            }
        }

        public static string Customer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Customer", _resourceCulture);
            }
        }

        public static string CustomerIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CustomerIDNotFound", _resourceCulture);
            }
        }

        public static string CustomerIsInactive {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CustomerIsInactive", _resourceCulture);
            }
        }

        public static string CustomerShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CustomerShort", _resourceCulture);
            }
        }

        public static string Date {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Date", _resourceCulture);
            }
        }

        public static string DateTime {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DateTime", _resourceCulture);
            }
        }

        public static string Delete {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Delete", _resourceCulture);
            }
        }

        public static string Deliver {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Deliver", _resourceCulture);
            }
        }

        public static string Delivered {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Delivered", _resourceCulture);
            }
        }

        public static string DeliveredShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveredShort", _resourceCulture);
            }
        }

        public static string Deliveries {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Deliveries", _resourceCulture);
            }
        }

        public static string DeliverPickList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliverPickList", _resourceCulture);
            }
        }

        public static string Delivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Delivery", _resourceCulture);
            }
        }

        public static string DeliveryDateShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryDateShort", _resourceCulture);
            }
        }

        public static string DeliveryFromSO {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryFromSO", _resourceCulture);
            }
        }

        public static string DeliveryFromSORes {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryFromSORes", _resourceCulture);
            }
        }

        public static string DeliveryFromSOResInvShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryFromSOResInvShort", _resourceCulture);
            }
        }

        public static string DeliveryFromSOResInvVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryFromSOResInvVeryShort", _resourceCulture);
            }
        }

        public static string DeliveryFromSOShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryFromSOShort", _resourceCulture);
            }
        }

        public static string DeliveryFromSOVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryFromSOVeryShort", _resourceCulture);
            }
        }

        public static string DeliveryNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DeliveryNotFound", _resourceCulture);
            }
        }

        public static string Description {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Description", _resourceCulture);
            }
        }

        public static string DescriptionShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DescriptionShort", _resourceCulture);
            }
        }

        public static string Details {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Details", _resourceCulture);
            }
        }

        public static string DocDate {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DocDate", _resourceCulture);
            }
        }

        public static string DocDateIsInvalid {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DocDateIsInvalid", _resourceCulture);
            }
        }

        public static string DocNumShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DocNumShort", _resourceCulture);
            }
        }

        public static string DocumentNumberNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DocumentNumberNotFound", _resourceCulture);
            }
        }

        public static string DocumentNumberShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DocumentNumberShort", _resourceCulture);
            }
        }

        public static string DraftDocumentVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DraftDocumentVeryShort", _resourceCulture);
            }
        }

        public static string Done {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Done", _resourceCulture);
            }
        }

        public static string DueDate {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DueDate", _resourceCulture);
            }
        }

        public static string DueDateIsInvalid {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DueDateIsInvalid", _resourceCulture);
            }
        }

        public static string DueDateShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DueDateShort", _resourceCulture);
            }
        }

        public static string LetterELabel {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("E", _resourceCulture);
            }
        }

        public static string EditLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EditLine", _resourceCulture);
            }
        }

        public static string Employee {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Employee", _resourceCulture);
            }
        }

        public static string EmployeeIsInactive {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EmployeeIsInactive", _resourceCulture);
            }
        }

        public static string EmployeeNotLicensed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EmployeeNotLicensed", _resourceCulture);
            }
        }

        public static string EnterEarlierDate {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EnterEarlierDate", _resourceCulture);
            }
        }

        public static string EnterNonNegativeNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EnterNonNegativeNumber", _resourceCulture);
            }
        }

        public static string EnterNumericValue {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EnterNumericValue", _resourceCulture);
            }
        }

        public static string EnterNumericValueGreaterThanZero {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EnterNumericValueGreaterThanZero", _resourceCulture);
            }
        }

        public static string EnterValidPackageNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("EnterValidPackageNumber", _resourceCulture);
            }
        }

        public static string Exit {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Exit", _resourceCulture);
            }
        }

        public static string Favourites {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Favourites", _resourceCulture);
            }
        }

        public static string Feedback {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Feedback", _resourceCulture);
            }
        }

        public static string FindStocks {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FindStocks", _resourceCulture);
            }
        }

        public static string Finish {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Finish", _resourceCulture);
            }
        }

        public static string FinishCountingForBinCodeFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FinishCountingForBinCodeFailed", _resourceCulture);
            }
        }

        public static string FirstBin {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FirstBin", _resourceCulture);
            }
        }

        public static string FreeGoodsReceiptPOShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FreeGoodsReceiptPOShort", _resourceCulture);
            }
        }

        public static string From {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("From", _resourceCulture);
            }
        }

        public static string FromAndToBinLocationsMustBeDifferent {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FromAndToBinLocationsMustBeDifferent", _resourceCulture);
            }
        }

        public static string FromBinLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FromBinLocation", _resourceCulture);
            }
        }

        public static string FromBinLocationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FromBinLocationShort", _resourceCulture);
            }
        }

        public static string GoodsIssue {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsIssue", _resourceCulture);
            }
        }

        public static string GoodsReceipt {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReceipt", _resourceCulture);
            }
        }

        public static string GoodsReceiptPO {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReceiptPO", _resourceCulture);
            }
        }

        public static string GoodsReceiptPOPostShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReceiptPOPostShort", _resourceCulture);
            }
        }

        public static string GoodsReceiptPOShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReceiptPOShort", _resourceCulture);
            }
        }

        public static string GuidedQuickCounting {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GuidedQuickCounting", _resourceCulture);
            }
        }

        public static string GuidedQuickCountingShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GuidedQuickCountingShort", _resourceCulture);
            }
        }

        public static string HeadCodeShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("HeadCodeShort", _resourceCulture);
            }
        }

        public static string IDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("IDNotFound", _resourceCulture);
            }
        }

        public static string Incoming {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Incoming", _resourceCulture);
            }
        }

        public static string IncomingRecommendationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("IncomingRecommendationShort", _resourceCulture);
            }
        }

        public static string InsufficientOpenQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("InsufficientOpenQuantity", _resourceCulture);
            }
        }

        public static string InsufficientQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("InsufficientQuantity", _resourceCulture);
            }
        }

        public static string InventoryCounter {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("InventoryCounter", _resourceCulture);
            }
        }

        public static string InventoryCounterNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("InventoryCounterNotFound", _resourceCulture);
            }
        }

        public static string InventoryCounterShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("InventoryCounterShort", _resourceCulture);
            }
        }

        public static string InventoryCounting {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("InventoryCounting", _resourceCulture);
            }
        }

        public static string InventoryTransactions {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("InventoryTransactions", _resourceCulture);
            }
        }

        public static string IsInvalid {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("IsInvalid", _resourceCulture);
            }
        }

        public static string Issue {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Issue", _resourceCulture);
            }
        }

        public static string IssuedShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("IssuedShort", _resourceCulture);
            }
        }

        public static string IssueForProduction {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("IssueForProduction", _resourceCulture);
            }
        }

        public static string IssueForProductionShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("IssueForProductionShort", _resourceCulture);
            }
        }

        public static string IssueForProductionVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("IssueForProductionVeryShort", _resourceCulture);
            }
        }

        public static string Item {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Item", _resourceCulture);
            }
        }

        public static string ItemCode {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemCode", _resourceCulture);
            }
        }

        public static string ItemCodeMustBeTheSameAsInThePickListLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemCodeMustBeTheSameAsInThePickListLine", _resourceCulture);
            }
        }

        public static string ItemCodeMustBeTheSameAsInTheSalesOrderLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemCodeMustBeTheSameAsInTheSalesOrderLine", _resourceCulture);
            }
        }

        public static string ItemCodeNotFoundInList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemCodeNotFoundInList", _resourceCulture);
            }
        }

        public static string ItemFilter {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemFilter", _resourceCulture);
            }
        }

        public static string ItemHasNoUoMGroupDefined {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemHasNoUoMGroupDefined", _resourceCulture);
            }
        }

        public static string ItemIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemIDNotFound", _resourceCulture);
            }
        }

        public static string ItemIsANonInventoryItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemIsANonInventoryItem", _resourceCulture);
            }
        }

        public static string ItemIsANonPurchaseItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemIsANonPurchaseItem", _resourceCulture);
            }
        }

        public static string ItemIsANonSalesItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemIsANonSalesItem", _resourceCulture);
            }
        }

        public static string ItemSelection {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemSelection", _resourceCulture);
            }
        }

        public static string ItemShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemShort", _resourceCulture);
            }
        }

        public static string ItemWithUoMNotFoundInList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ItemWithUoMNotFoundInList", _resourceCulture);
            }
        }

        public static string Labels {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Labels", _resourceCulture);
            }
        }

        public static string LabelsWillBePrintedForBinLocations {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LabelsWillBePrintedForBinLocations", _resourceCulture);
            }
        }

        public static string LineCountShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LineCountShort", _resourceCulture);
            }
        }

        public static string LineNumShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LineNumShort", _resourceCulture);
            }
        }

        public static string Lines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Lines", _resourceCulture);
            }
        }

        public static string Location {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Location", _resourceCulture);
            }
        }

        public static string LocationLabels {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LocationLabels", _resourceCulture);
            }
        }

        public static string LocationMustBeTheSameAsInTheARInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LocationMustBeTheSameAsInTheARInvoice", _resourceCulture);
            }
        }
        
        public static string LocationMustBeTheSameAsInTheDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LocationMustBeTheSameAsInTheDelivery", _resourceCulture);
            }
        }

        public static string LocationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LocationShort", _resourceCulture);
            }
        }

        public static string Lock {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Lock", _resourceCulture);
            }
        }

        public static string LockBinLocationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LockBinLocationShort", _resourceCulture);
            }
        }

        public static string LockBinLocationVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("LockBinLocationVeryShort", _resourceCulture);
            }
        }

        public static string Locked {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Locked", _resourceCulture);
            }
        }

        public static string Login {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Login", _resourceCulture);
            }
        }

        public static string Logout {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Logout", _resourceCulture);
            }
        }

        public static string MainMenu {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("MainMenu", _resourceCulture);
            }
        }

        public static string MassTransferShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("MassTransferShort", _resourceCulture);
            }
        }

        public static string MassTransferVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("MassTransferVeryShort", _resourceCulture);
            }
        }

        public static string Name {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Name", _resourceCulture);
            }
        }

        public static string NameFormat {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NameFormat", _resourceCulture);
            }
        }

        public static string New {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("New", _resourceCulture);
            }
        }

        public static string News {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("News", _resourceCulture);
            }
        }

        public static string NewPMXVersion {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NewPMXVersion", _resourceCulture);
            }
        }

        public static string NewsDescription {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NewsDescription", _resourceCulture);
            }
        }

        public static string No {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("No", _resourceCulture);
            }
        }

        public static string NoDeliveriesHaveBeenCreated {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoDeliveriesHaveBeenCreated", _resourceCulture);
            }
        }

        public static string NoEmployeeFoundForID {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoEmployeeFoundForID", _resourceCulture);
            }
        }

        public static string NoIssueForProductionsHaveBeenCreated {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoIssueForProductionsHaveBeenCreated", _resourceCulture);
            }
        }

        public static string NoLabelsWillBePrinted {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoLabelsWillBePrinted", _resourceCulture);
            }
        }

        public static string NoStockTransfersHaveBeenCreated {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoStockTransfersHaveBeenCreated", _resourceCulture);
            }
        }

        public static string NotAnLMSEmployee {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NotAnLMSEmployee", _resourceCulture);
            }
        }

        public static string NotAvailableInDemoMode {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NotAvailableInDemoMode", _resourceCulture);
            }
        }

        public static string NotEnoughAllocatedStockForItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NotEnoughAllocatedStockForItem", _resourceCulture);
            }
        }

        public static string NotEnoughAvailableStockForItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NotEnoughAvailableStockForItem", _resourceCulture);
            }
        }

        public static string NotEnoughCurrentStockForItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NotEnoughCurrentStockForItem", _resourceCulture);
            }
        }

        public static string NotEnoughStockForItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NotEnoughStockForItem", _resourceCulture);
            }
        }

        public static string NothingToPost {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NothingToPost", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForARInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForARInvoice", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForARReserveInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForARReserveInvoice", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForDelivery", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForProductionOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForProductionOrder", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForPurchaseDocuments {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForPurchaseDocuments", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForSalesOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForSalesOrder", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForStockTransferRequest {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForStockTransferRequest", _resourceCulture);
            }
        }

        public static string NoTransactionsCreatedForStockTransfers {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoTransactionsCreatedForStockTransfers", _resourceCulture);
            }
        }

        public static string Of {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Of", _resourceCulture);
            }
        }

        public static string OK {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("OK", _resourceCulture);
            }
        }

        public static string Open {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Open", _resourceCulture);
            }
        }

        public static string OpenLines {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("OpenLines", _resourceCulture);
            }
        }

        public static string OpenPickListLineTypesMustBeSame {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("OpenPickListLineTypesMustBeSame", _resourceCulture);
            }
        }

        public static string OpenQuantityIsZero {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("OpenQuantityIsZero", _resourceCulture);
            }
        }

        public static string OpenQuantityShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("OpenQuantityShort", _resourceCulture);
            }
        }

        public static string Options {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Options", _resourceCulture);
            }
        }

        public static string OriginalBin {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("OriginalBin", _resourceCulture);
            }
        }

        public static string OriginalWarehouseShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("OriginalWarehouseShort", _resourceCulture);
            }
        }

        public static string Other {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Other", _resourceCulture);
            }
        }
        
        public static string Pack {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Pack", _resourceCulture);
            }
        }

        public static string Package {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Package", _resourceCulture);
            }
        }

        public static string PackedShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PackedShort", _resourceCulture);
            }
        }

        public static string Packing {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Packing", _resourceCulture);
            }
        }

        public static string PackSelected {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PackSelected", _resourceCulture);
            }
        }

        public static string Password {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Password", _resourceCulture);
            }
        }

        public static string PasswordInvalid {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PasswordInvalid", _resourceCulture);
            }
        }

        public static string Pick {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Pick", _resourceCulture);
            }
        }

        public static string Picked {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Picked", _resourceCulture);
            }
        }

        public static string PickedQuantityIsZero {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickedQuantityIsZero", _resourceCulture);
            }
        }

        public static string Picking {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Picking", _resourceCulture);
            }
        }

        public static string PickingShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickingShort", _resourceCulture);
            }
        }

        public static string PickingVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickingVeryShort", _resourceCulture);
            }
        }

        public static string PickList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickList", _resourceCulture);
            }
        }

        public static string PickListAlreadyTakenContinue {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickListAlreadyTakenContinue", _resourceCulture);
            }
        }

        public static string PickListIsPending {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickListIsPending", _resourceCulture);
            }
        }

        public static string PickListLineIsAlreadyClosed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickListLineIsAlreadyClosed", _resourceCulture);
            }
        }

        public static string PickListNo {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickListNo", _resourceCulture);
            }
        }

        public static string PickListNoNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickListNoNotFound", _resourceCulture);
            }
        }

        public static string PickListNumberShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PickListNumberShort", _resourceCulture);
            }
        }

        public static string PleaseAddBinAttributesToUpdate {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseAddBinAttributesToUpdate", _resourceCulture);
            }
        }

        public static string PleaseEnterAValidServerURL {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseEnterAValidServerURL", _resourceCulture);
            }
        }

        public static string PleaseFillAllRequiredFields {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseFillAllRequiredFields", _resourceCulture);
            }
        }

        public static string PleaseFillField {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseFillField", _resourceCulture);
            }
        }

        public static string PleaseFillItemCodeFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseFillItemCodeFirst", _resourceCulture);
            }
        }

        public static string PleasePickFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleasePickFirst", _resourceCulture);
            }
        }

        public static string PleaseScanAValidSerialNumberFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseScanAValidSerialNumberFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectABatchOrSerialItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectABatchOrSerialItem", _resourceCulture);
            }
        }

        public static string PleaseSelectACompletedLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectACompletedLine", _resourceCulture);
            }
        }

        public static string PleaseSelectACustomer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectACustomer", _resourceCulture);
            }
        }

        public static string PleaseSelectADatabase {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectADatabase", _resourceCulture);
            }
        }

        public static string PleaseSelectADelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectADelivery", _resourceCulture);
            }
        }

        public static string PleaseSelectADeliveryToPost {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectADeliveryToPost", _resourceCulture);
            }
        }

        public static string PleaseSelectAGoodsIssueToPost {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAGoodsIssueToPost", _resourceCulture);
            }
        }

        public static string PleaseSelectAGoodsReceiptPO {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAGoodsReceiptPO", _resourceCulture);
            }
        }

        public static string PleaseSelectAGoodsReceiptPOToPost {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAGoodsReceiptPOToPost", _resourceCulture);
            }
        }

        public static string PleaseSelectAGoodsReceiptToPost {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAGoodsReceiptToPost", _resourceCulture);
            }
        }

        public static string PleaseSelectALineFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectALineFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectALocationWithAvailableStocks {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectALocationWithAvailableStocks", _resourceCulture);
            }
        }

        public static string PleaseSelectAnARInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAnARInvoice", _resourceCulture);
            }
        }

        public static string PleaseSelectANonBinManagedWarehouse {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectANonBinManagedWarehouse", _resourceCulture);
            }
        }

        public static string PleaseSelectANormalItem {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectANormalItem", _resourceCulture);
            }
        }

        public static string PleaseSelectAPickList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAPickList", _resourceCulture);
            }
        }

        public static string PleaseSelectAPrinterFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAPrinterFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAProductionOrderFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAProductionOrderFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAPurchaseDocumentFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAPurchaseDocumentFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAPurchaseOrderFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAPurchaseOrderFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectASalesDocumentFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectASalesDocumentFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectASalesOrderToPost {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectASalesOrderToPost", _resourceCulture);
            }
        }

        public static string PleaseSelectAStockTransferRequest {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAStockTransferRequest", _resourceCulture);
            }
        }

        public static string PleaseSelectASupplier {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectASupplier", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidationTypeDocument {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidationTypeDocument", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidBatchOrSerialFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidBatchOrSerialFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidBinLocationFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidBinLocationFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidFromLocationFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidFromLocationFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidItemFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidItemFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidSerialNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidSerialNumber", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidSerialNumberFromBinLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidSerialNumberFromBinLocation", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidToLocationFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidToLocationFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectAValidWarehouseFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAValidWarehouseFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectBusinessPlaceFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectBusinessPlaceFirst", _resourceCulture);
            }
        }

        public static string PleaseSelectDocumentsToPost {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectDocumentsToPost", _resourceCulture);
            }
        }

        public static string PleaseSelectInventoryTransferTargetLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectInventoryTransferTargetLocation", _resourceCulture);
            }
        }

        public static string PleaseSelectLanguage {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectLanguage", _resourceCulture);
            }
        }

        public static string PleaseSelectStock {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectStock", _resourceCulture);
            }
        }

        public static string PleaseSelectTheCorrectQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectTheCorrectQuantity", _resourceCulture);
            }
        }

        public static string PleaseSelectWindowLayout {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectWindowLayout", _resourceCulture);
            }
        }

        public static string PleaseSetValidNumericDataForTimeout {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSetValidNumericDataForTimeout", _resourceCulture);
            }
        }

        public static string PleaseSetValidNumericDataForTwoDigitYearMax {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSetValidNumericDataForTwoDigitYearMax", _resourceCulture);
            }
        }

        public static string PleaseTypeAValidBatchNumberFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseTypeAValidBatchNumberFirst", _resourceCulture);
            }
        }

        public static string PleaseTypeAValidEmployeeIDFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseTypeAValidEmployeeIDFirst", _resourceCulture);
            }
        }
        
        public static string POIShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("POIShort", _resourceCulture);
            }
        }
        
        public static string Post {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Post", _resourceCulture);
            }
        }

        public static string PostOpenStockTransfers {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PostOpenStockTransfers", _resourceCulture);
            }
        }

        public static string PostTransfer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PostTransfer", _resourceCulture);
            }
        }

        public static string PostTransferShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PostTransferShort", _resourceCulture);
            }
        }

        public static string PreparationOfARInvoiceLinesFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfARInvoiceLinesFailed", _resourceCulture);
            }
        }

        public static string PreparationOfCreditNoteFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfCreditNoteFailed", _resourceCulture);
            }
        }

        public static string PreparationOfDeliveryLinesFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfDeliveryLinesFailed", _resourceCulture);
            }
        }

        public static string PreparationOfGoodsIssueLinesFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfGoodsIssueLinesFailed", _resourceCulture);
            }
        }

        public static string PreparationOfGoodsReceiptLinesFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfGoodsReceiptLinesFailed", _resourceCulture);
            }
        }

        public static string PreparationOfPickListLinePickingFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfPickListLinePickingFailed", _resourceCulture);
            }
        }

        public static string PreparationOfProductionOrderLinesFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfProductionOrderLinesFailed", _resourceCulture);
            }
        }

        public static string PreparationOfReceiptFromProductionFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfReceiptFromProductionFailed", _resourceCulture);
            }
        }

        public static string PreparationOfReturnComponentsFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfReturnComponentsFailed", _resourceCulture);
            }
        }

        public static string PreparationOfSalesReturnsFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfSalesReturnsFailed", _resourceCulture);
            }
        }

        public static string PreparationOfStockTransferLinesFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfStockTransferLinesFailed", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForDeliveryLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForDeliveryLine", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForPickListLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForPickListLine", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine", _resourceCulture);
            }
        }

        public static string PreparedStockTransferLinesForSalesOrderDeleted {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedStockTransferLinesForSalesOrderDeleted", _resourceCulture);
            }
        }

        public static string PreparedStockTransferLinesForStockTransferRequestDeleted {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedStockTransferLinesForStockTransferRequestDeleted", _resourceCulture);
            }
        }

        public static string PriceAccountShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PriceAccountShort", _resourceCulture);
            }
        }

        public static string Print {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Print", _resourceCulture);
            }
        }

        public static string Printer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Printer", _resourceCulture);
            }
        }

        public static string PrinterSelection {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PrinterSelection", _resourceCulture);
            }
        }

        public static string PrinterSelectionShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PrinterSelectionShort", _resourceCulture);
            }
        }

        public static string PrintLabels {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PrintLabels", _resourceCulture);
            }
        }

        public static string PrintLabelsShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PrintLabelsShort", _resourceCulture);
            }
        }
        public static string PrintLabelsVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PrintLabelsVeryShort", _resourceCulture);
            }
        }

        public static string Product {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Product", _resourceCulture);
            }
        }

        public static string ProductIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ProductIDNotFound", _resourceCulture);
            }
        }

        public static string Production {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Production", _resourceCulture);
            }
        }

        public static string ProductionOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ProductionOrder", _resourceCulture);
            }
        }

        public static string ProductionOrderNumberNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ProductionOrderNumberNotFound", _resourceCulture);
            }
        }

        public static string ProductionOrderNumberShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ProductionOrderNumberShort", _resourceCulture);
            }
        }

        public static string ProductionOrderShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ProductionOrderShort", _resourceCulture);
            }
        }

        public static string ProductionOrderVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ProductionOrderVeryShort", _resourceCulture);
            }
        }

        public static string PurchaseDocumentNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PurchaseDocumentNotFound", _resourceCulture);
            }
        }

        public static string PurchaseOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PurchaseOrder", _resourceCulture);
            }
        }

        public static string PurchaseOrderNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PurchaseOrderNotFound", _resourceCulture);
            }
        }

        public static string PurchaseOrderShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PurchaseOrderShort", _resourceCulture);
            }
        }

        public static string PurchaseOrderVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PurchaseOrderVeryShort", _resourceCulture);
            }
        }

        public static string Purchasing {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Purchasing", _resourceCulture);
            }
        }

        public static string Quantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Quantity", _resourceCulture);
            }
        }

        public static string QuantityExceedsDocumentQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsDocumentQuantity", _resourceCulture);
            }
        }

        public static string QuantityExceedsIssuedQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsIssuedQuantity", _resourceCulture);
            }
        }

        public static string QuantityExceedsOpenQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsOpenQuantity", _resourceCulture);
            }
        }

        public static string QuantityExceedsOpenQuantityForBinLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsOpenQuantityForBinLocation", _resourceCulture);
            }
        }

        public static string QuantityExceedsOpenQuantityForBinLocationBatch {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsOpenQuantityForBinLocationBatch", _resourceCulture);
            }
        }

        public static string QuantityExceedsOpenQuantityForWarehouse {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsOpenQuantityForWarehouse", _resourceCulture);
            }
        }

        public static string QuantityExceedsOpenQuantityForWarehouseBatch {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsOpenQuantityForWarehouseBatch", _resourceCulture);
            }
        }

        public static string QuantityExceedsReleasedQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityExceedsReleasedQuantity", _resourceCulture);
            }
        }

        public static string QuantityShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuantityShort", _resourceCulture);
            }
        }

        public static string QueryStocks {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QueryStocks", _resourceCulture);
            }
        }

        public static string QueryStocksShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QueryStocksShort", _resourceCulture);
            }
        }

        public static string QueryStocksVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QueryStocksVeryShort", _resourceCulture);
            }
        }

        public static string QuickCounting {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuickCounting", _resourceCulture);
            }
        }

        public static string QuickCountingShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("QuickCountingShort", _resourceCulture);
            }
        }

        public static string ReceiptByProductsShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReceiptByProductsShort", _resourceCulture);
            }
        }

        public static string ReceiptByProductsVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReceiptByProductsVeryShort", _resourceCulture);
            }
        }

        public static string ReceiptFromProduction {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReceiptFromProduction", _resourceCulture);
            }
        }

        public static string ReceiptFromProductionShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReceiptFromProductionShort", _resourceCulture);
            }
        }

        public static string ReceiptFromProductionVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReceiptFromProductionVeryShort", _resourceCulture);
            }
        }

        public static string Receive {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Receive", _resourceCulture);
            }
        }

        public static string Received {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Received", _resourceCulture);
            }
        }

        public static string ReceivedShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReceivedShort", _resourceCulture);
            }
        }

        public static string Recommendations {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Recommendations", _resourceCulture);
            }
        }

        public static string RecommendedBatchShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RecommendedBatchShort", _resourceCulture);
            }
        }

        public static string RecommendedBinShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RecommendedBinShort", _resourceCulture);
            }
        }

        public static string RecommendedSerials {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RecommendedSerials", _resourceCulture);
            }
        }

        public static string RecommendedSerialShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RecommendedSerialShort", _resourceCulture);
            }
        }

        public static string Rejected {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Rejected", _resourceCulture);
            }
        }

        public static string Reload {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Reload", _resourceCulture);
            }
        }

        public static string Remarks {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Remarks", _resourceCulture);
            }
        }

        public static string RemindMeLater {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RemindMeLater", _resourceCulture);
            }
        }

        public static string Replenishment {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Replenishment", _resourceCulture);
            }
        }

        public static string ReplenishmentRecommendationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReplenishmentRecommendationShort", _resourceCulture);
            }
        }

        public static string RequestNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RequestNumber", _resourceCulture);
            }
        }

        public static string RequestNumberNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RequestNumberNotFound", _resourceCulture);
            }
        }

        public static string RequestNumberShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("RequestNumberShort", _resourceCulture);
            }
        }

        public static string ReserveInvoiceVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReserveInvoiceVeryShort", _resourceCulture);
            }
        }

        public static string Resume {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Resume", _resourceCulture);
            }
        }

        public static string Return {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Return", _resourceCulture);
            }
        }

        public static string ReturnComponents {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReturnComponents", _resourceCulture);
            }
        }

        public static string ReturnComponentsShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReturnComponentsShort", _resourceCulture);
            }
        }

        public static string ReturnComponentsVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReturnComponentsVeryShort", _resourceCulture);
            }
        }

        public static string ReturnedShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ReturnedShort", _resourceCulture);
            }
        }

        public static string Roadmap {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Roadmap", _resourceCulture);
            }
        }

        public static string SalesDocumentNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesDocumentNotFound", _resourceCulture);
            }
        }

        public static string SalesOrder {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesOrder", _resourceCulture);
            }
        }

        public static string SalesOrderIssue {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesOrderIssue", _resourceCulture);
            }
        }

        public static string SalesOrderIssueShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesOrderIssueShort", _resourceCulture);
            }
        }

        public static string SalesOrderIssueVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesOrderIssueVeryShort", _resourceCulture);
            }
        }

        public static string SalesOrderUpdateFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesOrderUpdateFailed", _resourceCulture);
            }
        }

        public static string SalesOrderVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesOrderVeryShort", _resourceCulture);
            }
        }

        public static string SalesReturn {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesReturn", _resourceCulture);
            }
        }

        public static string SalesReturnShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesReturnShort", _resourceCulture);
            }
        }

        public static string SalesReturnVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesReturnVeryShort", _resourceCulture);
            }
        }

        public static string SalesReturnByRequest {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesReturnByRequest", _resourceCulture);
            }
        }

        public static string SalesReturnByRequestShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesReturnByRequestShort", _resourceCulture);
            }
        }

        public static string SalesReturnByRequestVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SalesReturnByRequestVeryShort", _resourceCulture);
            }
        }

        public static string SRRequest {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SRRequest", _resourceCulture);
            }
        }

        public static string SRRDate {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SRRDate", _resourceCulture);
            }
        }

        public static string ScanItemFirst {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ScanItemFirst", _resourceCulture);
            }
        }

        public static string ScannedItemCodeIsDifferentFromSelectedLinesItemCode {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ScannedItemCodeIsDifferentFromSelectedLinesItemCode", _resourceCulture);
            }
        }

        public static string Search {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Search", _resourceCulture);
            }
        }

        public static string SearchReturnedNoResult {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SearchReturnedNoResult", _resourceCulture);
            }
        }

        public static string Select {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Select", _resourceCulture);
            }
        }

        public static string SelectedSerials {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SelectedSerials", _resourceCulture);
            }
        }

        public static string SelectItemsToPack {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SelectItemsToPack", _resourceCulture);
            }
        }

        public static string SerialBatchDetails {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialBatchDetails", _resourceCulture);
            }
        }

        public static string SerialIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialIDNotFound", _resourceCulture);
            }
        }

        public static string SerialNumber {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumber", _resourceCulture);
            }
        }

        public static string SerialNumberAlreadyOnStock {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberAlreadyOnStock", _resourceCulture);
            }
        }

        public static string SerialNumberAlreadyPrepared {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberAlreadyPrepared", _resourceCulture);
            }
        }

        public static string SerialNumberAlreadyScanned {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberAlreadyScanned", _resourceCulture);
            }
        }

        public static string SerialNumberDoesNotExistInBinLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberDoesNotExistInBinLocation", _resourceCulture);
            }
        }

        public static string SerialNumberMustBeTheSameAsInTheARInvoice {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberMustBeTheSameAsInTheARInvoice", _resourceCulture);
            }
        }

        public static string SerialNumberMustBeTheSameAsInTheDelivery {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberMustBeTheSameAsInTheDelivery", _resourceCulture);
            }
        }

        public static string SerialNumberShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberShort", _resourceCulture);
            }
        }

        public static string SerialNumberUnavailable {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialNumberUnavailable", _resourceCulture);
            }
        }

        public static string SerialShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SerialShort", _resourceCulture);
            }
        }

        public static string SessionExpired {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SessionExpired", _resourceCulture);
            }
        }

        public static string SOBatchTransfer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SOBatchTransfer", _resourceCulture);
            }
        }

        public static string SOBatchTransferShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SOBatchTransferShort", _resourceCulture);
            }
        }

        public static string SOTransfer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SOTransfer", _resourceCulture);
            }
        }

        public static string SOTransferShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SOTransferShort", _resourceCulture);
            }
        }

        public static string SourceAndTargetLocationsMustBeDifferent {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SourceAndTargetLocationsMustBeDifferent", _resourceCulture);
            }
        }

        public static string Status {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Status", _resourceCulture);
            }
        }

        public static string StockCounting {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockCounting", _resourceCulture);
            }
        }

        public static string StockCountingShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockCountingShort", _resourceCulture);
            }
        }

        public static string StockCountingVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockCountingVeryShort", _resourceCulture);
            }
        }

        public static string StockInfo {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockInfo", _resourceCulture);
            }
        }

        public static string StockNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockNotFound", _resourceCulture);
            }
        }

        public static string StockTransfer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransfer", _resourceCulture);
            }
        }

        public static string StockTransferList {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransferList", _resourceCulture);
            }
        }

        public static string StockTransferListShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransferListShort", _resourceCulture);
            }
        }

        public static string StockTransferListVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransferListVeryShort", _resourceCulture);
            }
        }

        public static string StockTransferRequestVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransferRequestVeryShort", _resourceCulture);
            }
        }

        public static string StockTransfers {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransfers", _resourceCulture);
            }
        }

        public static string StockTransferShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransferShort", _resourceCulture);
            }
        }

        public static string StockTransferVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("StockTransferVeryShort", _resourceCulture);
            }
        }

        public static string SuccessfullyCreatedGoodsIssues {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyCreatedGoodsIssues", _resourceCulture);
            }
        }

        public static string SuccessfullyCreatedGoodsReceiptPOs {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyCreatedGoodsReceiptPOs", _resourceCulture);
            }
        }

        public static string SuccessfullyCreatedGoodsReceipts {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyCreatedGoodsReceipts", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedCreditNotes {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedCreditNotes", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedDeliveries {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedDeliveries", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedGoodsReceiptPOs {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedGoodsReceiptPOs", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedIssueForProductions {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedIssueForProductions", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedProductionOrders {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedProductionOrders", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedReceiptFromProductions {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedReceiptFromProductions", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedSalesOrders {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedSalesOrders", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedSalesReturns {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedSalesReturns", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedStockTransfers {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedStockTransfers", _resourceCulture);
            }
        }

        public static string SuccessfullySavedSettings {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullySavedSettings", _resourceCulture);
            }
        }

        public static string SuccessfullyUpdatedBinAttributes {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyUpdatedBinAttributes", _resourceCulture);
            }
        }

        public static string Supplier {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Supplier", _resourceCulture);
            }
        }

        public static string SupplierIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SupplierIDNotFound", _resourceCulture);
            }
        }

        public static string SupplierIsInactive {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SupplierIsInactive", _resourceCulture);
            }
        }

        public static string SupplierShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SupplierShort", _resourceCulture);
            }
        }

        public static string Survey {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Survey", _resourceCulture);
            }
        }

        public static string SurveyDescription {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SurveyDescription", _resourceCulture);
            }
        }

        public static string SurveyLong {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SurveyLong", _resourceCulture);
            }
        }

        public static string SyncMobilePickingDataFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SyncMobilePickingDataFailed", _resourceCulture);
            }
        }

        public static string To {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("To", _resourceCulture);
            }
        }

        public static string ToBinLocation {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ToBinLocation", _resourceCulture);
            }
        }

        public static string ToBinLocationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ToBinLocationShort", _resourceCulture);
            }
        }

        public static string Total {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Total", _resourceCulture);
            }
        }

        public static string TotalQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TotalQuantity", _resourceCulture);
            }
        }

        public static string TotalQuantityShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TotalQuantityShort", _resourceCulture);
            }
        }

        public static string TotalShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TotalShort", _resourceCulture);
            }
        }

        public static string Transfer {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Transfer", _resourceCulture);
            }
        }

        public static string TransferLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TransferLine", _resourceCulture);
            }
        }

        public static string TransferLineShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TransferLineShort", _resourceCulture);
            }
        }

        public static string Transferred {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Transferred", _resourceCulture);
            }
        }

        public static string TransferredQuantity {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TransferredQuantity", _resourceCulture);
            }
        }

        public static string TransferredQuantityShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TransferredQuantityShort", _resourceCulture);
            }
        }

        public static string TransferredShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TransferredShort", _resourceCulture);
            }
        }

        public static string TransferStocks {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("TransferStocks", _resourceCulture);
            }
        }

        public static string Type {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Type", _resourceCulture);
            }
        }

        public static string Unlock {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Unlock", _resourceCulture);
            }
        }

        public static string Unlocked {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Unlocked", _resourceCulture);
            }
        }

        public static string UoM {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("UoM", _resourceCulture);
            }
        }

        public static string UoMCodeShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("UoMCodeShort", _resourceCulture);
            }
        }

        public static string UoMGroup {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("UoMGroup", _resourceCulture);
            }
        }

        public static string UoMSelection {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("UoMSelection", _resourceCulture);
            }
        }

        public static string Update {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Update", _resourceCulture);
            }
        }

        public static string UpdateShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("UpdateShort", _resourceCulture);
            }
        }

        public static string User {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("User", _resourceCulture);
            }
        }

        public static string UserName {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("UserName", _resourceCulture);
            }
        }

        public static string ValidationCount {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("ValidationCount", _resourceCulture);
            }
        }

        public static string Warehouse {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Warehouse", _resourceCulture);
            }
        }

        public static string WarehouseFrom {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseFrom", _resourceCulture);
            }
        }

        public static string WarehouseFromShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseFromShort", _resourceCulture);
            }
        }

        public static string WarehouseFromShouldBe {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseFromShouldBe", _resourceCulture);
            }
        }

        public static string WarehouseIDNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseIDNotFound", _resourceCulture);
            }
        }

        public static string WarehouseIsBinActivated {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseIsBinActivated", _resourceCulture);
            }
        }

        public static string WarehouseOrBinLocationFromShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseOrBinLocationFromShort", _resourceCulture);
            }
        }

        public static string WarehouseOrBinLocationShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseOrBinLocationShort", _resourceCulture);
            }
        }

        public static string WarehouseOrBinLocationToShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseOrBinLocationToShort", _resourceCulture);
            }
        }

        public static string WarehouseSelection {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseSelection", _resourceCulture);
            }
        }

        public static string WarehouseShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseShort", _resourceCulture);
            }
        }

        public static string WarehouseTo {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseTo", _resourceCulture);
            }
        }

        public static string WarehouseToShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseToShort", _resourceCulture);
            }
        }

        public static string WarehouseToShouldBe {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("WarehouseToShouldBe", _resourceCulture);
            }
        }

        public static string Yes {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Yes", _resourceCulture);
            }
        }

        public static string ResourceStringFormatReplace(System.IFormatProvider formatProvider, string text, params object[] parameters) {
            for (int i = 0; i < parameters.Length; i += 2) {
                var param = parameters[i] as string;
                var value = parameters[i + 1];
                text = text.Replace(param, string.Format(formatProvider, "{0}", value));
            }
            return text;
        }
        public static string AllItemsArePackedForDeliveryFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, AllItemsArePackedForDelivery, "{0}", arg0);
        }

        public static string ARInvoiceNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ARInvoiceNotFound, "{0}", arg0);
        }

        public static string BarCodeNotExistForItemFormat(object arg0, object arg1) {
            return ResourceStringFormatReplace(_resourceCulture, BarCodeNotExistForItem, "{0}", arg0, "{1}", arg1);
        }

        public static string BatchIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BatchIDNotFound, "{0}", arg0);
        }

        public static string BatchNumberMustBeTheSameAsInTheARInvoiceFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BatchNumberMustBeTheSameAsInTheARInvoice, "{0}", arg0);
        }

        public static string BatchNumberMustBeTheSameAsInTheDeliveryFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BatchNumberMustBeTheSameAsInTheDelivery, "{0}", arg0);
        }

        public static string BatchNumberNotFoundInListFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BatchNumberNotFoundInList, "{0}", arg0);
        }

        public static string BatchOrSerialNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BatchOrSerialNotFound, "{0}", arg0);
        }

        public static string BinLocationIDIsNotInWarehouseFormat(object arg0, object arg1) {
            return ResourceStringFormatReplace(_resourceCulture, BinLocationIDIsNotInWarehouse, "{0}", arg0, "{1}", arg1);
        }

        public static string BinLocationIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BinLocationIDNotFound, "{0}", arg0);
        }

        public static string BinLocationIDNotFoundInListFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BinLocationIDNotFoundInList, "{0}", arg0);
        }

        public static string BinLocationOrItemNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BinLocationOrItemNotFound, "{0}", arg0);
        }

        public static string BinLocationOrWarehouseIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BinLocationOrWarehouseIDNotFound, "{0}", arg0);
        }

        public static string BinLocationShouldBeInWarehouseFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, BinLocationShouldBeInWarehouse, "{0}", arg0);
        }

        public static string CustomerIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, CustomerIDNotFound, "{0}", arg0);
        }

        public static string DeliveryNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, DeliveryNotFound, "{0}", arg0);
        }

        public static string DocDateIsInvalidFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, DocDateIsInvalid, "{0}", arg0);
        }

        public static string DueDateIsInvalidFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, DueDateIsInvalid, "{0}", arg0);
        }

        public static string EmployeeNotLicensedFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, EmployeeNotLicensed, "{0}", arg0);
        }

        public static string ItemCodeNotFoundInListFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ItemCodeNotFoundInList, "{0}", arg0);
        }

        public static string ItemHasNoUoMGroupDefinedFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ItemHasNoUoMGroupDefined, "{0}", arg0);
        }

        public static string ItemIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ItemIDNotFound, "{0}", arg0);
        }

        public static string ItemIsANonInventoryItemFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ItemIsANonInventoryItem, "{0}", arg0);
        }

        public static string ItemIsANonPurchaseItemFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ItemIsANonPurchaseItem, "{0}", arg0);
        }

        public static string ItemIsANonSalesItemFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ItemIsANonSalesItem, "{0}", arg0);
        }

        public static string ItemWithUoMNotFoundInListFormat(object arg0, object arg1) {
            return ResourceStringFormatReplace(_resourceCulture, ItemWithUoMNotFoundInList, "{0}", arg0, "{1}", arg1);
        }

        public static string LabelsWillBePrintedForBinLocationsFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, LabelsWillBePrintedForBinLocations, "{0}", arg0);
        }

        public static string LocationMustBeTheSameAsInTheARInvoiceFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, LocationMustBeTheSameAsInTheARInvoice, "{0}", arg0);
        }

        public static string LocationMustBeTheSameAsInTheDeliveryFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, LocationMustBeTheSameAsInTheDelivery, "{0}", arg0);
        }

        public static string NameFormatFormat(string first, string last) {
            return ResourceStringFormatReplace(_resourceCulture, NameFormat, "{first}", first, "{last}", last);
        }

        public static string NoEmployeeFoundForIDFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, NoEmployeeFoundForID, "{0}", arg0);
        }

        public static string NotAnLMSEmployeeFormat(object arg0, object arg1) {
            return ResourceStringFormatReplace(_resourceCulture, NotAnLMSEmployee, "{0}", arg0, "{1}", arg1);
        }

        public static string NotEnoughAllocatedStockForItemFormat(object arg0, object arg1, object arg2, object arg3) {
            return ResourceStringFormatReplace(_resourceCulture, NotEnoughAllocatedStockForItem, "{0}", arg0, "{1}", arg1, "{2}", arg2, "{3}", arg3);
        }

        public static string NotEnoughAvailableStockForItemFormat(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5) {
            return ResourceStringFormatReplace(_resourceCulture, NotEnoughAvailableStockForItem, "{0}", arg0, "{1}", arg1, "{2}", arg2, "{3}", arg3, "{4}", arg4, "{5}", arg5);
        }

        public static string NotEnoughCurrentStockForItemFormat(object arg0, object arg1) {
            return ResourceStringFormatReplace(_resourceCulture, NotEnoughCurrentStockForItem, "{0}", arg0, "{1}", arg1);
        }

        public static string NotEnoughStockForItemFormat(object arg0, object arg1, object arg2, object arg3, object arg4) {
            return ResourceStringFormatReplace(_resourceCulture, NotEnoughStockForItem, "{0}", arg0, "{1}", arg1, "{2}", arg2, "{3}", arg3, "{4}", arg4);
        }

        public static string PickListNoNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, PickListNoNotFound, "{0}", arg0);
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForProductionOrderLineFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine, "{0}", arg0);
        }

        public static string ProductIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ProductIDNotFound, "{0}", arg0);
        }

        public static string ProductionOrderNumberNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, ProductionOrderNumberNotFound, "{0}", arg0);
        }

        public static string PurchaseDocumentNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, PurchaseDocumentNotFound, "{0}", arg0);
        }

        public static string PurchaseOrderNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, PurchaseOrderNotFound, "{0}", arg0);
        }

        public static string QuantityExceedsDocumentQuantityFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsDocumentQuantity, "{0}", arg0);
        }

        public static string QuantityExceedsIssuedQuantityFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsIssuedQuantity, "{0}", arg0);
        }

        public static string QuantityExceedsOpenQuantityFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsOpenQuantity, "{0}", arg0);
        }

        public static string QuantityExceedsOpenQuantityForBinLocationFormat(object arg0, object arg1) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsOpenQuantityForBinLocation, "{0}", arg0, "{1}", arg1);
        }

        public static string QuantityExceedsOpenQuantityForBinLocationBatchFormat(object arg0, object arg1, object arg2) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsOpenQuantityForBinLocationBatch, "{0}", arg0, "{1}", arg1, "{2}", arg2);
        }

        public static string QuantityExceedsOpenQuantityForWarehouseFormat(object arg0, object arg1) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsOpenQuantityForWarehouse, "{0}", arg0, "{1}", arg1);
        }

        public static string QuantityExceedsOpenQuantityForWarehouseBatchFormat(object arg0, object arg1, object arg2) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsOpenQuantityForWarehouseBatch, "{0}", arg0, "{1}", arg1, "{2}", arg2);
        }

        public static string QuantityExceedsReleasedQuantityFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, QuantityExceedsReleasedQuantity, "{0}", arg0);
        }

        public static string RequestNumberNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, RequestNumberNotFound, "{0}", arg0);
        }

        public static string SalesDocumentNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SalesDocumentNotFound, "{0}", arg0);
        }

        public static string SerialIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SerialIDNotFound, "{0}", arg0);
        }

        public static string SerialNumberAlreadyOnStockFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SerialNumberAlreadyOnStock, "{0}", arg0);
        }

        public static string SerialNumberAlreadyPreparedFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SerialNumberAlreadyPrepared, "{0}", arg0);
        }

        public static string SerialNumberAlreadyScannedFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SerialNumberAlreadyScanned, "{0}", arg0);
        }

        public static string SerialNumberDoesNotExistInBinLocationFormat(object arg0, object arg1, object arg2) {
            return ResourceStringFormatReplace(_resourceCulture, SerialNumberDoesNotExistInBinLocation, "{0}", arg0, "{1}", arg1, "{2}", arg2);
        }

        public static string SerialNumberMustBeTheSameAsInTheARInvoiceFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SerialNumberMustBeTheSameAsInTheARInvoice, "{0}", arg0);
        }

        public static string SerialNumberMustBeTheSameAsInTheDeliveryFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SerialNumberMustBeTheSameAsInTheDelivery, "{0}", arg0);
        }

        public static string SupplierIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, SupplierIDNotFound, "{0}", arg0);
        }

        public static string WarehouseFromShouldBeFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, WarehouseFromShouldBe, "{0}", arg0);
        }

        public static string WarehouseIDNotFoundFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, WarehouseIDNotFound, "{0}", arg0);
        }

        public static string WarehouseIsBinActivatedFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, WarehouseIsBinActivated, "{0}", arg0);
        }

        public static string WarehouseToShouldBeFormat(object arg0) {
            return ResourceStringFormatReplace(_resourceCulture, WarehouseToShouldBe, "{0}", arg0);
        }

        public static string PoiCodeMustBeAPositiveNumberUpToFiveDigits {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PoiCodeMustBeAPositiveNumberUpToFiveDigits", _resourceCulture);
            }
        }
        
        public static string FolioNoFromMustBeAPositiveNumberUpToEightDigits {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FolioNoFromMustBeAPositiveNumberUpToEightDigits", _resourceCulture);
            }
        }

        public static string FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom", _resourceCulture);
            }
        }

        public static string FolioNumberFrom {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FolioNumberFrom", _resourceCulture);
            }
        }

        public static string FolioNumberTo {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("FolioNumberTo", _resourceCulture);
            }
        }

        public static string Folio {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("Folio", _resourceCulture);
            }
        }

        public static string DefaultSound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("DefaultSound", _resourceCulture);
            }
        }

        public static string NoSound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("NoSound", _resourceCulture);
            }
        }

        public static string CannotBePlayedAsSound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CannotBePlayedAsSound", _resourceCulture);
            }
        }

        public static string MissingSoundFile {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("MissingSoundFile", _resourceCulture);
            }
        }

        public static string GoodsReturnRequestVeryShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReturnRequestVeryShort", _resourceCulture);
            }
        }

        public static string GoodsReturnShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReturnShort", _resourceCulture);
            }
        }

        public static string GoodsReturnRequestShort {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReturnRequestShort", _resourceCulture);
            }
        }

        public static string PleaseSelectAGoodsReturnRequestDocument {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PleaseSelectAGoodsReturnRequestDocument", _resourceCulture);
            }
        }

        public static string GoodsReturnRequestDocumentNotFound {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("GoodsReturnRequestDocumentNotFound", _resourceCulture);
            }
        }

        public static string SuccessfullyPostedGoodsReturn {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("SuccessfullyPostedGoodsReturn", _resourceCulture);
            }
        }

        public static string CouldNotFindPreparedOrPendingTransactionRowsForGoodsReturnRequestDocuments {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotFindPreparedOrPendingTransactionRowsForGoodsReturnRequestDocuments", _resourceCulture);
            }
        }

        public static string PreparedQuantitiesSuccessfullyDeletedForGoodsReturnLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparedQuantitiesSuccessfullyDeletedForGoodsReturnLine", _resourceCulture);
            }
        }

        public static string PreparationOfGoodsReturnLinesFailed {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("PreparationOfGoodsReturnLinesFailed", _resourceCulture);
            }
        }

        public static string CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine {
            get {
                return global::VelmeDor.L.ResourceManager.GetString("CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine", _resourceCulture);
            }
        }

        public class ResourceNames {
            public const System.String AccountNumberShort = "AccountNumberShort";
            public const System.String Add = "Add";
            public const System.String AllItemsArePackedForDelivery = "AllItemsArePackedForDelivery";
            public const System.String AllLinesAreClosedForThisPickList = "AllLinesAreClosedForThisPickList";
            public const System.String APReserveInvoiceShort = "APReserveInvoiceShort";
            public const System.String APReserveInvoiceVeryShort = "APReserveInvoiceVeryShort";
            public const System.String ARInvoice = "ARInvoice";
            public const System.String ARInvoiceNotFound = "ARInvoiceNotFound";
            public const System.String ARReserveInvoice = "ARReserveInvoice";
            public const System.String ARReserveInvoiceShort = "ARReserveInvoiceShort";
            public const System.String ARReserveInvoiceVeryShort = "ARReserveInvoiceVeryShort";
            public const System.String Back = "Back";
            public const System.String BarCodeNotContainBatchNumber = "BarCodeNotContainBatchNumber";
            public const System.String BarCodeNotContainBatchOrSerialNumber = "BarCodeNotContainBatchOrSerialNumber";
            public const System.String BarCodeNotContainItemCode = "BarCodeNotContainItemCode";
            public const System.String BarCodeNotContainSerialNumber = "BarCodeNotContainSerialNumber";
            public const System.String BarCodeNotExistForItem = "BarCodeNotExistForItem";
            public const System.String Batch = "Batch";
            public const System.String BatchDeliveryShort = "BatchDeliveryShort";
            public const System.String BatchDetailsShort = "BatchDetailsShort";
            public const System.String BatchIDNotFound = "BatchIDNotFound";
            public const System.String BatchMustBeSameAsRecommendedBatch = "BatchMustBeSameAsRecommendedBatch";
            public const System.String BatchNumber = "BatchNumber";
            public const System.String BatchNumberMustBeTheSameAsInTheARInvoice = "BatchNumberMustBeTheSameAsInTheARInvoice";
            public const System.String BatchNumberMustBeTheSameAsInTheDelivery = "BatchNumberMustBeTheSameAsInTheDelivery";
            public const System.String BatchNumberNotFoundInList = "BatchNumberNotFoundInList";
            public const System.String BatchNumberShort = "BatchNumberShort";
            public const System.String BatchOrSerial = "BatchOrSerial";
            public const System.String BatchOrSerialNotFound = "BatchOrSerialNotFound";
            public const System.String BatchOrSerialShort = "BatchOrSerialShort";
            public const System.String BatchShort = "BatchShort";
            public const System.String BatchTransferShort = "BatchTransferShort";
            public const System.String Bin = "Bin";
            public const System.String BinAttributesShort = "BinAttributesShort";
            public const System.String BinAttributesVeryShort = "BinAttributesVeryShort";
            public const System.String BinCanNotBeDeactivated = "BinCanNotBeDeactivated";
            public const System.String BinCode = "BinCode";
            public const System.String BinCodeFilterShort = "BinCodeFilterShort";
            public const System.String BinLocation = "BinLocation";
            public const System.String BinLocationFromShort = "BinLocationFromShort";
            public const System.String BinLocationIDIsNotInWarehouse = "BinLocationIDIsNotInWarehouse";
            public const System.String BinLocationIDNotFound = "BinLocationIDNotFound";
            public const System.String BinLocationIDNotFoundInList = "BinLocationIDNotFoundInList";
            public const System.String BinLocationMustBeSameAsRecommendedBinLocation = "BinLocationMustBeSameAsRecommendedBinLocation";
            public const System.String BinLocationOrItemNotFound = "BinLocationOrItemNotFound";
            public const System.String BinLocationOrWarehouseIDNotFound = "BinLocationOrWarehouseIDNotFound";
            public const System.String BinLocationShort = "BinLocationShort";
            public const System.String BinLocationShouldBeInWarehouse = "BinLocationShouldBeInWarehouse";
            public const System.String BinLocationStocksNotFound = "BinLocationStocksNotFound";
            public const System.String BinLocationToShort = "BinLocationToShort";
            public const System.String BinOrItemCode = "BinOrItemCode";
            public const System.String BinsAreRestrictedMustSelectFromList = "BinsAreRestrictedMustSelectFromList";
            public const System.String BusinessPartnerSelection = "BusinessPartnerSelection";
            public const System.String BusinessPlace = "BusinessPlace";
            public const System.String BusinessPlaceAlreadyAssignedForUser = "BusinessPlaceAlreadyAssignedForUser";
            public const System.String BusinessPlaceSelectionShort = "BusinessPlaceSelectionShort";
            public const System.String LetterCKey = "C";
            public const System.String Cancel = "Cancel";
            public const System.String Choose = "Choose";
            public const System.String ClearLine = "ClearLine";
            public const System.String ClearPackage = "ClearPackage";
            public const System.String ClientVersion = "ClientVersion";
            public const System.String Closed = "Closed";
            public const System.String Company = "Company";
            public const System.String CouldNotClearPreparedPickListLine = "CouldNotClearPreparedPickListLine";
            public const System.String CouldNotConnectToServerPleaseVerifyURL = "CouldNotConnectToServerPleaseVerifyURL";
            public const System.String CouldNotCreateSerialNumber = "CouldNotCreateSerialNumber";
            public const System.String CouldNotDeleteItemFromInventoryCounting = "CouldNotDeleteItemFromInventoryCounting";
            public const System.String CouldNotDeletePreparedCreditNotesForARInvoiceLines = "CouldNotDeletePreparedCreditNotesForARInvoiceLines";
            public const System.String CouldNotDeletePreparedDeliveryLines = "CouldNotDeletePreparedDeliveryLines";
            public const System.String CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine = "CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine";
            public const System.String CouldNotDeletePreparedDeliveryLinesForSalesOrderLine = "CouldNotDeletePreparedDeliveryLinesForSalesOrderLine";
            public const System.String CouldNotDeletePreparedGoodsIssueLines = "CouldNotDeletePreparedGoodsIssueLines";
            public const System.String CouldNotDeletePreparedGoodsReceiptLines = "CouldNotDeletePreparedGoodsReceiptLines";
            public const System.String CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine = "CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine";
            public const System.String CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine = "CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine";
            public const System.String CouldNotDeletePreparedMobileTransactionsForDeliveryLine = "CouldNotDeletePreparedMobileTransactionsForDeliveryLine";
            public const System.String CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine = "CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine";
            public const System.String CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine = "CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine";
            public const System.String CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine = "CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine";
            public const System.String CouldNotDeletePreparedMobileTransactionsForSalesOrderLine = "CouldNotDeletePreparedMobileTransactionsForSalesOrderLine";
            public const System.String CouldNotDeletePreparedProductionOrderLines = "CouldNotDeletePreparedProductionOrderLines";
            public const System.String CouldNotDeletePreparedSalesOrder = "CouldNotDeletePreparedSalesOrder";
            public const System.String CouldNotDeletePreparedSalesReturnsForDeliveryLines = "CouldNotDeletePreparedSalesReturnsForDeliveryLines";
            public const System.String CouldNotDeletePreparedStockTransferLinesForSalesOrder = "CouldNotDeletePreparedStockTransferLinesForSalesOrder";
            public const System.String CouldNotDeletePreparedStockTransferLinesForStockTransferRequest = "CouldNotDeletePreparedStockTransferLinesForStockTransferRequest";
            public const System.String CouldNotDeletePreparedStockTransferLinesSerial = "CouldNotDeletePreparedStockTransferLinesSerial";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForARInvoice = "CouldNotFindPreparedOrPendingTransactionRowsForARInvoice";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice = "CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForDelivery = "CouldNotFindPreparedOrPendingTransactionRowsForDelivery";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder = "CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments = "CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder = "CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest = "CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers = "CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers";
            public const System.String CouldNotGetDatabasesFromServer = "CouldNotGetDatabasesFromServer";
            public const System.String CouldNotPostDelivery = "CouldNotPostDelivery";
            public const System.String CouldNotPostGoodsIssue = "CouldNotPostGoodsIssue";
            public const System.String CouldNotPostGoodsReceipt = "CouldNotPostGoodsReceipt";
            public const System.String CouldNotPostGoodsReceiptPO = "CouldNotPostGoodsReceiptPO";
            public const System.String CouldNotPostSalesOrder = "CouldNotPostSalesOrder";
            public const System.String CouldNotSetQuantities = "CouldNotSetQuantities";
            public const System.String Count = "Count";
            public const System.String CountDate = "CountDate";
            public const System.String CountDateIsInvalid = "CountDateIsInvalid";
            public const System.String Counted = "Counted";
            public const System.String Counter = "Counter";
            public const System.String CounterShort = "CounterShort";
            public const System.String CountItems = "CountItems";
            public const System.String CountType = "CountType";
            public const System.String CreateBatchSalesOrderShort = "CreateBatchSalesOrderShort";
            public const System.String CreateDelivery = "CreateDelivery";
            public const System.String CreateDeliveryFromScratchShort = "CreateDeliveryFromScratchShort";
            public const System.String CreateDeliveryFromScratchVeryShort = "CreateDeliveryFromScratchVeryShort";
            public const System.String CreateGoodsReceiptPOShort = "CreateGoodsReceiptPOShort";
            public const System.String CreditNote = "CreditNote";
            public const System.String Customer = "Customer";
            public const System.String CustomerIDNotFound = "CustomerIDNotFound";
            public const System.String CustomerIsInactive = "CustomerIsInactive";
            public const System.String CustomerShort = "CustomerShort";
            public const System.String Date = "Date";
            public const System.String DateTime = "DateTime";
            public const System.String Delete = "Delete";
            public const System.String Deliver = "Deliver";
            public const System.String Delivered = "Delivered";
            public const System.String DeliveredShort = "DeliveredShort";
            public const System.String Deliveries = "Deliveries";
            public const System.String DeliverPickList = "DeliverPickList";
            public const System.String Delivery = "Delivery";
            public const System.String DeliveryDateShort = "DeliveryDateShort";
            public const System.String DeliveryFromSO = "DeliveryFromSO";
            public const System.String DeliveryFromSORes = "DeliveryFromSORes";
            public const System.String DeliveryFromSOResInvShort = "DeliveryFromSOResInvShort";
            public const System.String DeliveryFromSOResInvVeryShort = "DeliveryFromSOResInvVeryShort";
            public const System.String DeliveryFromSOShort = "DeliveryFromSOShort";
            public const System.String DeliveryFromSOVeryShort = "DeliveryFromSOVeryShort";
            public const System.String DeliveryNotFound = "DeliveryNotFound";
            public const System.String Description = "Description";
            public const System.String DescriptionShort = "DescriptionShort";
            public const System.String Details = "Details";
            public const System.String DocDate = "DocDate";
            public const System.String DocDateIsInvalid = "DocDateIsInvalid";
            public const System.String DocNumShort = "DocNumShort";
            public const System.String DocumentNumberNotFound = "DocumentNumberNotFound";
            public const System.String DocumentNumberShort = "DocumentNumberShort";
            public const System.String Done = "Done";
            public const System.String DueDate = "DueDate";
            public const System.String DueDateIsInvalid = "DueDateIsInvalid";
            public const System.String DueDateShort = "DueDateShort";
            public const System.String LetterEKey = "E";
            public const System.String EditLine = "EditLine";
            public const System.String Employee = "Employee";
            public const System.String EmployeeIsInactive = "EmployeeIsInactive";
            public const System.String EmployeeNotLicensed = "EmployeeNotLicensed";
            public const System.String EnterEarlierDate = "EnterEarlierDate";
            public const System.String EnterNonNegativeNumber = "EnterNonNegativeNumber";
            public const System.String EnterNumericValue = "EnterNumericValue";
            public const System.String EnterNumericValueGreaterThanZero = "EnterNumericValueGreaterThanZero";
            public const System.String EnterValidPackageNumber = "EnterValidPackageNumber";
            public const System.String Exit = "Exit";
            public const System.String Favourites = "Favourites";
            public const System.String Feedback = "Feedback";
            public const System.String FindStocks = "FindStocks";
            public const System.String Finish = "Finish";
            public const System.String FinishCountingForBinCodeFailed = "FinishCountingForBinCodeFailed";
            public const System.String FirstBin = "FirstBin";
            public const System.String FreeGoodsReceiptPOShort = "FreeGoodsReceiptPOShort";
            public const System.String From = "From";
            public const System.String FromAndToBinLocationsMustBeDifferent = "FromAndToBinLocationsMustBeDifferent";
            public const System.String FromBinLocation = "FromBinLocation";
            public const System.String FromBinLocationShort = "FromBinLocationShort";
            public const System.String GoodsIssue = "GoodsIssue";
            public const System.String GoodsReceipt = "GoodsReceipt";
            public const System.String GoodsReceiptPO = "GoodsReceiptPO";
            public const System.String GoodsReceiptPOPostShort = "GoodsReceiptPOPostShort";
            public const System.String GoodsReceiptPOShort = "GoodsReceiptPOShort";
            public const System.String GuidedQuickCounting = "GuidedQuickCounting";
            public const System.String GuidedQuickCountingShort = "GuidedQuickCountingShort";
            public const System.String HeadCodeShort = "HeadCodeShort";
            public const System.String IDNotFound = "IDNotFound";
            public const System.String Incoming = "Incoming";
            public const System.String IncomingRecommendationShort = "IncomingRecommendationShort";
            public const System.String InsufficientOpenQuantity = "InsufficientOpenQuantity";
            public const System.String InsufficientQuantity = "InsufficientQuantity";
            public const System.String InventoryCounter = "InventoryCounter";
            public const System.String InventoryCounterNotFound = "InventoryCounterNotFound";
            public const System.String InventoryCounterShort = "InventoryCounterShort";
            public const System.String InventoryCounting = "InventoryCounting";
            public const System.String InventoryTransactions = "InventoryTransactions";
            public const System.String IsInvalid = "IsInvalid";
            public const System.String Issue = "Issue";
            public const System.String IssuedShort = "IssuedShort";
            public const System.String IssueForProduction = "IssueForProduction";
            public const System.String IssueForProductionShort = "IssueForProductionShort";
            public const System.String IssueForProductionVeryShort = "IssueForProductionVeryShort";
            public const System.String Item = "Item";
            public const System.String ItemCode = "ItemCode";
            public const System.String ItemCodeMustBeTheSameAsInThePickListLine = "ItemCodeMustBeTheSameAsInThePickListLine";
            public const System.String ItemCodeMustBeTheSameAsInTheSalesOrderLine = "ItemCodeMustBeTheSameAsInTheSalesOrderLine";
            public const System.String ItemCodeNotFoundInList = "ItemCodeNotFoundInList";
            public const System.String ItemFilter = "ItemFilter";
            public const System.String ItemHasNoUoMGroupDefined = "ItemHasNoUoMGroupDefined";
            public const System.String ItemIDNotFound = "ItemIDNotFound";
            public const System.String ItemIsANonInventoryItem = "ItemIsANonInventoryItem";
            public const System.String ItemIsANonPurchaseItem = "ItemIsANonPurchaseItem";
            public const System.String ItemIsANonSalesItem = "ItemIsANonSalesItem";
            public const System.String ItemSelection = "ItemSelection";
            public const System.String ItemShort = "ItemShort";
            public const System.String ItemWithUoMNotFoundInList = "ItemWithUoMNotFoundInList";
            public const System.String Labels = "Labels";
            public const System.String LabelsWillBePrintedForBinLocations = "LabelsWillBePrintedForBinLocations";
            public const System.String LineCountShort = "LineCountShort";
            public const System.String LineNumShort = "LineNumShort";
            public const System.String Lines = "Lines";
            public const System.String Location = "Location";
            public const System.String LocationLabels = "LocationLabels";
            public const System.String LocationMustBeTheSameAsInTheARInvoice = "LocationMustBeTheSameAsInTheARInvoice";
            public const System.String LocationMustBeTheSameAsInTheDelivery = "LocationMustBeTheSameAsInTheDelivery";
            public const System.String LocationShort = "LocationShort";
            public const System.String Lock = "Lock";
            public const System.String LockBinLocationShort = "LockBinLocationShort";
            public const System.String LockBinLocationVeryShort = "LockBinLocationVeryShort";
            public const System.String Locked = "Locked";
            public const System.String Login = "Login";
            public const System.String Logout = "Logout";
            public const System.String MainMenu = "MainMenu";
            public const System.String MassTransferShort = "MassTransferShort";
            public const System.String MassTransferVeryShort = "MassTransferVeryShort";
            public const System.String Name = "Name";
            public const System.String NameFormat = "NameFormat";
            public const System.String New = "New";
            public const System.String News = "News";
            public const System.String NewPMXVersion = "NewPMXVersion";
            public const System.String NewsDescription = "NewsDescription";
            public const System.String No = "No";
            public const System.String NoDeliveriesHaveBeenCreated = "NoDeliveriesHaveBeenCreated";
            public const System.String NoEmployeeFoundForID = "NoEmployeeFoundForID";
            public const System.String NoIssueForProductionsHaveBeenCreated = "NoIssueForProductionsHaveBeenCreated";
            public const System.String NoLabelsWillBePrinted = "NoLabelsWillBePrinted";
            public const System.String NoStockTransfersHaveBeenCreated = "NoStockTransfersHaveBeenCreated";
            public const System.String NotAnLMSEmployee = "NotAnLMSEmployee";
            public const System.String NotAvailableInDemoMode = "NotAvailableInDemoMode";
            public const System.String NotEnoughAllocatedStockForItem = "NotEnoughAllocatedStockForItem";
            public const System.String NotEnoughAvailableStockForItem = "NotEnoughAvailableStockForItem";
            public const System.String NotEnoughCurrentStockForItem = "NotEnoughCurrentStockForItem";
            public const System.String NotEnoughStockForItem = "NotEnoughStockForItem";
            public const System.String NothingToPost = "NothingToPost";
            public const System.String NoTransactionsCreatedForARInvoice = "NoTransactionsCreatedForARInvoice";
            public const System.String NoTransactionsCreatedForARReserveInvoice = "NoTransactionsCreatedForARReserveInvoice";
            public const System.String NoTransactionsCreatedForDelivery = "NoTransactionsCreatedForDelivery";
            public const System.String NoTransactionsCreatedForProductionOrder = "NoTransactionsCreatedForProductionOrder";
            public const System.String NoTransactionsCreatedForPurchaseDocuments = "NoTransactionsCreatedForPurchaseDocuments";
            public const System.String NoTransactionsCreatedForSalesOrder = "NoTransactionsCreatedForSalesOrder";
            public const System.String NoTransactionsCreatedForStockTransferRequest = "NoTransactionsCreatedForStockTransferRequest";
            public const System.String NoTransactionsCreatedForStockTransfers = "NoTransactionsCreatedForStockTransfers";
            public const System.String Of = "Of";
            public const System.String OK = "OK";
            public const System.String Open = "Open";
            public const System.String OpenLines = "OpenLines";
            public const System.String OpenPickListLineTypesMustBeSame = "OpenPickListLineTypesMustBeSame";
            public const System.String OpenQuantityIsZero = "OpenQuantityIsZero";
            public const System.String OpenQuantityShort = "OpenQuantityShort";
            public const System.String Options = "Options";
            public const System.String OriginalBin = "OriginalBin";
            public const System.String OriginalWarehouseShort = "OriginalWarehouseShort";
            public const System.String Other = "Other";
            public const System.String Pack = "Pack";
            public const System.String Package = "Package";
            public const System.String PackedShort = "PackedShort";
            public const System.String Packing = "Packing";
            public const System.String PackSelected = "PackSelected";
            public const System.String Password = "Password";
            public const System.String PasswordInvalid = "PasswordInvalid";
            public const System.String Pick = "Pick";
            public const System.String Picked = "Picked";
            public const System.String PickedQuantityIsZero = "PickedQuantityIsZero";
            public const System.String Picking = "Picking";
            public const System.String PickingShort = "PickingShort";
            public const System.String PickingVeryShort = "PickingVeryShort";
            public const System.String PickList = "PickList";
            public const System.String PickListAlreadyTakenContinue = "PickListAlreadyTakenContinue";
            public const System.String PickListIsPending = "PickListIsPending";
            public const System.String PickListLineIsAlreadyClosed = "PickListLineIsAlreadyClosed";
            public const System.String PickListNo = "PickListNo";
            public const System.String PickListNoNotFound = "PickListNoNotFound";
            public const System.String PickListNumberShort = "PickListNumberShort";
            public const System.String PleaseAddBinAttributesToUpdate = "PleaseAddBinAttributesToUpdate";
            public const System.String PleaseEnterAValidServerURL = "PleaseEnterAValidServerURL";
            public const System.String PleaseFillAllRequiredFields = "PleaseFillAllRequiredFields";
            public const System.String PleaseFillField = "PleaseFillField";
            public const System.String PleaseFillItemCodeFirst = "PleaseFillItemCodeFirst";
            public const System.String PleasePickFirst = "PleasePickFirst";
            public const System.String PleaseScanAValidSerialNumberFirst = "PleaseScanAValidSerialNumberFirst";
            public const System.String PleaseSelectABatchOrSerialItem = "PleaseSelectABatchOrSerialItem";
            public const System.String PleaseSelectACompletedLine = "PleaseSelectACompletedLine";
            public const System.String PleaseSelectACustomer = "PleaseSelectACustomer";
            public const System.String PleaseSelectADatabase = "PleaseSelectADatabase";
            public const System.String PleaseSelectADelivery = "PleaseSelectADelivery";
            public const System.String PleaseSelectADeliveryToPost = "PleaseSelectADeliveryToPost";
            public const System.String PleaseSelectAGoodsIssueToPost = "PleaseSelectAGoodsIssueToPost";
            public const System.String PleaseSelectAGoodsReceiptPO = "PleaseSelectAGoodsReceiptPO";
            public const System.String PleaseSelectAGoodsReceiptPOToPost = "PleaseSelectAGoodsReceiptPOToPost";
            public const System.String PleaseSelectAGoodsReceiptToPost = "PleaseSelectAGoodsReceiptToPost";
            public const System.String PleaseSelectALineFirst = "PleaseSelectALineFirst";
            public const System.String PleaseSelectALocationWithAvailableStocks = "PleaseSelectALocationWithAvailableStocks";
            public const System.String PleaseSelectAnARInvoice = "PleaseSelectAnARInvoice";
            public const System.String PleaseSelectANonBinManagedWarehouse = "PleaseSelectANonBinManagedWarehouse";
            public const System.String PleaseSelectANormalItem = "PleaseSelectANormalItem";
            public const System.String PleaseSelectAPickList = "PleaseSelectAPickList";
            public const System.String PleaseSelectAPrinterFirst = "PleaseSelectAPrinterFirst";
            public const System.String PleaseSelectAProductionOrderFirst = "PleaseSelectAProductionOrderFirst";
            public const System.String PleaseSelectAPurchaseDocumentFirst = "PleaseSelectAPurchaseDocumentFirst";
            public const System.String PleaseSelectAPurchaseOrderFirst = "PleaseSelectAPurchaseOrderFirst";
            public const System.String PleaseSelectASalesDocumentFirst = "PleaseSelectASalesDocumentFirst";
            public const System.String PleaseSelectASalesOrderToPost = "PleaseSelectASalesOrderToPost";
            public const System.String PleaseSelectAStockTransferRequest = "PleaseSelectAStockTransferRequest";
            public const System.String PleaseSelectASupplier = "PleaseSelectASupplier";
            public const System.String PleaseSelectAValidationTypeDocument = "PleaseSelectAValidationTypeDocument";
            public const System.String PleaseSelectAValidBatchOrSerialFirst = "PleaseSelectAValidBatchOrSerialFirst";
            public const System.String PleaseSelectAValidBinLocationFirst = "PleaseSelectAValidBinLocationFirst";
            public const System.String PleaseSelectAValidFromLocationFirst = "PleaseSelectAValidFromLocationFirst";
            public const System.String PleaseSelectAValidItemFirst = "PleaseSelectAValidItemFirst";
            public const System.String PleaseSelectAValidSerialNumber = "PleaseSelectAValidSerialNumber";
            public const System.String PleaseSelectAValidSerialNumberFromBinLocation = "PleaseSelectAValidSerialNumberFromBinLocation";
            public const System.String PleaseSelectAValidToLocationFirst = "PleaseSelectAValidToLocationFirst";
            public const System.String PleaseSelectAValidWarehouseFirst = "PleaseSelectAValidWarehouseFirst";
            public const System.String PleaseSelectBusinessPlaceFirst = "PleaseSelectBusinessPlaceFirst";
            public const System.String PleaseSelectDocumentsToPost = "PleaseSelectDocumentsToPost";
            public const System.String PleaseSelectInventoryTransferTargetLocation = "PleaseSelectInventoryTransferTargetLocation";
            public const System.String PleaseSelectLanguage = "PleaseSelectLanguage";
            public const System.String PleaseSelectStock = "PleaseSelectStock";
            public const System.String PleaseSelectTheCorrectQuantity = "PleaseSelectTheCorrectQuantity";
            public const System.String PleaseSelectWindowLayout = "PleaseSelectWindowLayout";
            public const System.String PleaseSetValidNumericDataForTimeout = "PleaseSetValidNumericDataForTimeout";
            public const System.String PleaseSetValidNumericDataForTwoDigitYearMax = "PleaseSetValidNumericDataForTwoDigitYearMax";
            public const System.String PleaseTypeAValidBatchNumberFirst = "PleaseTypeAValidBatchNumberFirst";
            public const System.String PleaseTypeAValidEmployeeIDFirst = "PleaseTypeAValidEmployeeIDFirst";
            public const System.String Post = "Post";
            public const System.String PostOpenStockTransfers = "PostOpenStockTransfers";
            public const System.String PostTransfer = "PostTransfer";
            public const System.String PostTransferShort = "PostTransferShort";
            public const System.String PreparationOfARInvoiceLinesFailed = "PreparationOfARInvoiceLinesFailed";
            public const System.String PreparationOfCreditNoteFailed = "PreparationOfCreditNoteFailed";
            public const System.String PreparationOfDeliveryLinesFailed = "PreparationOfDeliveryLinesFailed";
            public const System.String PreparationOfGoodsIssueLinesFailed = "PreparationOfGoodsIssueLinesFailed";
            public const System.String PreparationOfGoodsReceiptLinesFailed = "PreparationOfGoodsReceiptLinesFailed";
            public const System.String PreparationOfPickListLinePickingFailed = "PreparationOfPickListLinePickingFailed";
            public const System.String PreparationOfProductionOrderLinesFailed = "PreparationOfProductionOrderLinesFailed";
            public const System.String PreparationOfReceiptFromProductionFailed = "PreparationOfReceiptFromProductionFailed";
            public const System.String PreparationOfReturnComponentsFailed = "PreparationOfReturnComponentsFailed";
            public const System.String PreparationOfSalesReturnsFailed = "PreparationOfSalesReturnsFailed";
            public const System.String PreparationOfStockTransferLinesFailed = "PreparationOfStockTransferLinesFailed";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine = "PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForDeliveryLine = "PreparedQuantitiesSuccessfullyDeletedForDeliveryLine";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForPickListLine = "PreparedQuantitiesSuccessfullyDeletedForPickListLine";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine = "PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine";
            public const System.String PreparedStockTransferLinesForSalesOrderDeleted = "PreparedStockTransferLinesForSalesOrderDeleted";
            public const System.String PreparedStockTransferLinesForStockTransferRequestDeleted = "PreparedStockTransferLinesForStockTransferRequestDeleted";
            public const System.String PriceAccountShort = "PriceAccountShort";
            public const System.String Print = "Print";
            public const System.String Printer = "Printer";
            public const System.String PrinterSelection = "PrinterSelection";
            public const System.String PrinterSelectionShort = "PrinterSelectionShort";
            public const System.String PrintLabels = "PrintLabels";
            public const System.String PrintLabelsShort = "PrintLabelsShort";
            public const System.String PrintLabelsVeryShort = "PrintLabelsVeryShort";
            public const System.String Product = "Product";
            public const System.String ProductIDNotFound = "ProductIDNotFound";
            public const System.String Production = "Production";
            public const System.String ProductionOrder = "ProductionOrder";
            public const System.String ProductionOrderNumberNotFound = "ProductionOrderNumberNotFound";
            public const System.String ProductionOrderNumberShort = "ProductionOrderNumberShort";
            public const System.String ProductionOrderShort = "ProductionOrderShort";
            public const System.String ProductionOrderVeryShort = "ProductionOrderVeryShort";
            public const System.String PurchaseDocumentNotFound = "PurchaseDocumentNotFound";
            public const System.String PurchaseOrder = "PurchaseOrder";
            public const System.String PurchaseOrderNotFound = "PurchaseOrderNotFound";
            public const System.String PurchaseOrderShort = "PurchaseOrderShort";
            public const System.String PurchaseOrderVeryShort = "PurchaseOrderVeryShort";
            public const System.String Purchasing = "Purchasing";
            public const System.String Quantity = "Quantity";
            public const System.String QuantityExceedsDocumentQuantity = "QuantityExceedsDocumentQuantity";
            public const System.String QuantityExceedsIssuedQuantity = "QuantityExceedsIssuedQuantity";
            public const System.String QuantityExceedsOpenQuantity = "QuantityExceedsOpenQuantity";
            public const System.String QuantityExceedsOpenQuantityForBinLocation = "QuantityExceedsOpenQuantityForBinLocation";
            public const System.String QuantityExceedsOpenQuantityForBinLocationBatch = "QuantityExceedsOpenQuantityForBinLocationBatch";
            public const System.String QuantityExceedsOpenQuantityForWarehouse = "QuantityExceedsOpenQuantityForWarehouse";
            public const System.String QuantityExceedsOpenQuantityForWarehouseBatch = "QuantityExceedsOpenQuantityForWarehouseBatch";
            public const System.String QuantityExceedsReleasedQuantity = "QuantityExceedsReleasedQuantity";
            public const System.String QuantityShort = "QuantityShort";
            public const System.String QueryStocks = "QueryStocks";
            public const System.String QueryStocksShort = "QueryStocksShort";
            public const System.String QueryStocksVeryShort = "QueryStocksVeryShort";
            public const System.String QuickCounting = "QuickCounting";
            public const System.String QuickCountingShort = "QuickCountingShort";
            public const System.String ReceiptByProductsShort = "ReceiptByProductsShort";
            public const System.String ReceiptByProductsVeryShort = "ReceiptByProductsVeryShort";
            public const System.String ReceiptFromProduction = "ReceiptFromProduction";
            public const System.String ReceiptFromProductionShort = "ReceiptFromProductionShort";
            public const System.String ReceiptFromProductionVeryShort = "ReceiptFromProductionVeryShort";
            public const System.String Receive = "Receive";
            public const System.String Received = "Received";
            public const System.String ReceivedShort = "ReceivedShort";
            public const System.String Recommendations = "Recommendations";
            public const System.String RecommendedBatchShort = "RecommendedBatchShort";
            public const System.String RecommendedBinShort = "RecommendedBinShort";
            public const System.String RecommendedSerials = "RecommendedSerials";
            public const System.String RecommendedSerialShort = "RecommendedSerialShort";
            public const System.String Rejected = "Rejected";
            public const System.String Reload = "Reload";
            public const System.String Remarks = "Remarks";
            public const System.String RemindMeLater = "RemindMeLater";
            public const System.String Replenishment = "Replenishment";
            public const System.String ReplenishmentRecommendationShort = "ReplenishmentRecommendationShort";
            public const System.String RequestNumber = "RequestNumber";
            public const System.String RequestNumberNotFound = "RequestNumberNotFound";
            public const System.String RequestNumberShort = "RequestNumberShort";
            public const System.String ReserveInvoiceVeryShort = "ReserveInvoiceVeryShort";
            public const System.String Resume = "Resume";
            public const System.String Return = "Return";
            public const System.String ReturnComponents = "ReturnComponents";
            public const System.String ReturnComponentsShort = "ReturnComponentsShort";
            public const System.String ReturnComponentsVeryShort = "ReturnComponentsVeryShort";
            public const System.String ReturnedShort = "ReturnedShort";
            public const System.String Roadmap = "Roadmap";
            public const System.String SalesDocumentNotFound = "SalesDocumentNotFound";
            public const System.String SalesOrder = "SalesOrder";
            public const System.String SalesOrderIssue = "SalesOrderIssue";
            public const System.String SalesOrderIssueShort = "SalesOrderIssueShort";
            public const System.String SalesOrderIssueVeryShort = "SalesOrderIssueVeryShort";
            public const System.String SalesOrderUpdateFailed = "SalesOrderUpdateFailed";
            public const System.String SalesOrderVeryShort = "SalesOrderVeryShort";
            public const System.String SalesReturn = "SalesReturn";
            public const System.String SalesReturnShort = "SalesReturnShort";
            public const System.String SalesReturnVeryShort = "SalesReturnVeryShort";
            public const System.String SalesReturnByRequest = "SalesReturnByRequest";
            public const System.String SalesReturnByRequestShort = "SalesReturnByRequestShort";
            public const System.String SalesReturnByRequestVeryShort = "SalesReturnByRequestVeryShort";
            public const System.String ScanItemFirst = "ScanItemFirst";
            public const System.String ScannedItemCodeIsDifferentFromSelectedLinesItemCode = "ScannedItemCodeIsDifferentFromSelectedLinesItemCode";
            public const System.String Search = "Search";
            public const System.String SearchReturnedNoResult = "SearchReturnedNoResult";
            public const System.String Select = "Select";
            public const System.String SelectedSerials = "SelectedSerials";
            public const System.String SelectItemsToPack = "SelectItemsToPack";
            public const System.String SerialBatchDetails = "SerialBatchDetails";
            public const System.String SerialIDNotFound = "SerialIDNotFound";
            public const System.String SerialNumber = "SerialNumber";
            public const System.String SerialNumberAlreadyOnStock = "SerialNumberAlreadyOnStock";
            public const System.String SerialNumberAlreadyPrepared = "SerialNumberAlreadyPrepared";
            public const System.String SerialNumberAlreadyScanned = "SerialNumberAlreadyScanned";
            public const System.String SerialNumberDoesNotExistInBinLocation = "SerialNumberDoesNotExistInBinLocation";
            public const System.String SerialNumberMustBeTheSameAsInTheARInvoice = "SerialNumberMustBeTheSameAsInTheARInvoice";
            public const System.String SerialNumberMustBeTheSameAsInTheDelivery = "SerialNumberMustBeTheSameAsInTheDelivery";
            public const System.String SerialNumberShort = "SerialNumberShort";
            public const System.String SerialNumberUnavailable = "SerialNumberUnavailable";
            public const System.String SerialShort = "SerialShort";
            public const System.String SessionExpired = "SessionExpired";
            public const System.String SOBatchTransfer = "SOBatchTransfer";
            public const System.String SOBatchTransferShort = "SOBatchTransferShort";
            public const System.String SOTransfer = "SOTransfer";
            public const System.String SOTransferShort = "SOTransferShort";
            public const System.String SourceAndTargetLocationsMustBeDifferent = "SourceAndTargetLocationsMustBeDifferent";
            public const System.String Status = "Status";
            public const System.String StockCounting = "StockCounting";
            public const System.String StockCountingShort = "StockCountingShort";
            public const System.String StockCountingVeryShort = "StockCountingVeryShort";
            public const System.String StockInfo = "StockInfo";
            public const System.String StockNotFound = "StockNotFound";
            public const System.String StockTransfer = "StockTransfer";
            public const System.String StockTransferList = "StockTransferList";
            public const System.String StockTransferListShort = "StockTransferListShort";
            public const System.String StockTransferListVeryShort = "StockTransferListVeryShort";
            public const System.String StockTransferRequestVeryShort = "StockTransferRequestVeryShort";
            public const System.String StockTransfers = "StockTransfers";
            public const System.String StockTransferShort = "StockTransferShort";
            public const System.String StockTransferVeryShort = "StockTransferVeryShort";
            public const System.String SuccessfullyCreatedGoodsIssues = "SuccessfullyCreatedGoodsIssues";
            public const System.String SuccessfullyCreatedGoodsReceiptPOs = "SuccessfullyCreatedGoodsReceiptPOs";
            public const System.String SuccessfullyCreatedGoodsReceipts = "SuccessfullyCreatedGoodsReceipts";
            public const System.String SuccessfullyPostedCreditNotes = "SuccessfullyPostedCreditNotes";
            public const System.String SuccessfullyPostedDeliveries = "SuccessfullyPostedDeliveries";
            public const System.String SuccessfullyPostedGoodsReceiptPOs = "SuccessfullyPostedGoodsReceiptPOs";
            public const System.String SuccessfullyPostedIssueForProductions = "SuccessfullyPostedIssueForProductions";
            public const System.String SuccessfullyPostedProductionOrders = "SuccessfullyPostedProductionOrders";
            public const System.String SuccessfullyPostedReceiptFromProductions = "SuccessfullyPostedReceiptFromProductions";
            public const System.String SuccessfullyPostedSalesOrders = "SuccessfullyPostedSalesOrders";
            public const System.String SuccessfullyPostedSalesReturns = "SuccessfullyPostedSalesReturns";
            public const System.String SuccessfullyPostedStockTransfers = "SuccessfullyPostedStockTransfers";
            public const System.String SuccessfullySavedSettings = "SuccessfullySavedSettings";
            public const System.String SuccessfullyUpdatedBinAttributes = "SuccessfullyUpdatedBinAttributes";
            public const System.String Supplier = "Supplier";
            public const System.String SupplierIDNotFound = "SupplierIDNotFound";
            public const System.String SupplierIsInactive = "SupplierIsInactive";
            public const System.String SupplierShort = "SupplierShort";
            public const System.String Survey = "Survey";
            public const System.String SurveyDescription = "SurveyDescription";
            public const System.String SurveyLong = "SurveyLong";
            public const System.String SyncMobilePickingDataFailed = "SyncMobilePickingDataFailed";
            public const System.String To = "To";
            public const System.String ToBinLocation = "ToBinLocation";
            public const System.String ToBinLocationShort = "ToBinLocationShort";
            public const System.String Total = "Total";
            public const System.String TotalQuantity = "TotalQuantity";
            public const System.String TotalQuantityShort = "TotalQuantityShort";
            public const System.String TotalShort = "TotalShort";
            public const System.String Transfer = "Transfer";
            public const System.String TransferLine = "TransferLine";
            public const System.String TransferLineShort = "TransferLineShort";
            public const System.String Transferred = "Transferred";
            public const System.String TransferredQuantity = "TransferredQuantity";
            public const System.String TransferredQuantityShort = "TransferredQuantityShort";
            public const System.String TransferredShort = "TransferredShort";
            public const System.String TransferStocks = "TransferStocks";
            public const System.String Type = "Type";
            public const System.String Unlock = "Unlock";
            public const System.String Unlocked = "Unlocked";
            public const System.String UoM = "UoM";
            public const System.String UoMCodeShort = "UoMCodeShort";
            public const System.String UoMGroup = "UoMGroup";
            public const System.String UoMSelection = "UoMSelection";
            public const System.String Update = "Update";
            public const System.String UpdateShort = "UpdateShort";
            public const System.String User = "User";
            public const System.String UserName = "UserName";
            public const System.String ValidationCount = "ValidationCount";
            public const System.String Warehouse = "Warehouse";
            public const System.String WarehouseFrom = "WarehouseFrom";
            public const System.String WarehouseFromShort = "WarehouseFromShort";
            public const System.String WarehouseFromShouldBe = "WarehouseFromShouldBe";
            public const System.String WarehouseIDNotFound = "WarehouseIDNotFound";
            public const System.String WarehouseIsBinActivated = "WarehouseIsBinActivated";
            public const System.String WarehouseOrBinLocationFromShort = "WarehouseOrBinLocationFromShort";
            public const System.String WarehouseOrBinLocationShort = "WarehouseOrBinLocationShort";
            public const System.String WarehouseOrBinLocationToShort = "WarehouseOrBinLocationToShort";
            public const System.String WarehouseSelection = "WarehouseSelection";
            public const System.String WarehouseShort = "WarehouseShort";
            public const System.String WarehouseTo = "WarehouseTo";
            public const System.String WarehouseToShort = "WarehouseToShort";
            public const System.String WarehouseToShouldBe = "WarehouseToShouldBe";
            public const System.String Yes = "Yes";
            public const System.String SRRequest = "SRRequest";
            public const System.String SRRDate = "SRRDate";
            public const System.String GoodsReturnShort = "GoodsReturnShort";
            public const System.String GoodsReturnRequestVeryShort = "GoodsReturnRequestVeryShort";
            public const System.String GoodsReturnRequestShort = "GoodsReturnRequestShort";
            public const System.String PleaseSelectAGoodsReturnRequestDocument = "PleaseSelectAGoodsReturnRequestDocument";
            public const System.String GoodsReturnRequestDocumentNotFound = "GoodsReturnRequestDocumentNotFound";
            public const System.String SuccessfullyPostedGoodsReturn = "SuccessfullyPostedGoodsReturn";
            public const System.String CouldNotFindPreparedOrPendingTransactionRowsForGoodsReturnRequestDocuments = "CouldNotFindPreparedOrPendingTransactionRowsForGoodsReturnRequestDocuments";
            public const System.String PreparedQuantitiesSuccessfullyDeletedForGoodsReturnLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsReturnLine";
            public const System.String PreparationOfGoodsReturnLinesFailed = "PreparationOfGoodsReturnLinesFailed";
            public const System.String CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine = "CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine";
            public const System.String PoiCodeMustBeAPositiveNumberUpToFiveDigits = "PoiCodeMustBeAPositiveNumberUpToFiveDigits";
            public const System.String FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom = "FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom";
            public const System.String FolioNoFromMustBeAPositiveNumberUpToEightDigits = "FolioNoFromMustBeAPositiveNumberUpToEightDigits";
            
            public ResourceNames() {
            }
        }
    }
}
