/*
 * Defines a flat table of named string constants in which every value is spelled exactly like the
 * identifier that holds it, so LR.Add yields "Add" and LR.Yes yields "Yes". Referring to a text
 * key through one of these members lets the compiler check the spelling: a mistyped member name
 * fails the build, while a mistyped literal would compile and carry the wrong text. The class has
 * no methods, instance fields or mutable state, so there is no call order to respect, and each
 * member can be read on its own at any time. Because every member is const, its value is copied
 * into each consuming assembly when that assembly is compiled, not looked up here at run time.
 */
namespace MelneTor
{
    /// <summary>
    /// LR is public and neither static nor sealed, so it can be instantiated or derived from, but
    /// neither an instance nor a subclass carries any data. A const field is implicitly static, and
    /// C# rejects reaching it through an instance reference, so members are always written as
    /// LR.Name. A subclass that declares a member with an existing name hides the one here, with a
    /// compiler warning unless it is marked new, and LR.Name still returns the text written in this
    /// file.
    /// </summary>
    public class LR
    {
        /// <summary>
        /// Every constant below follows the same rule: the literal equals the identifier, character
        /// for character and in the same case. That means nameof(AccountNumberShort) would produce
        /// the identical string. An IDE rename changes the identifier but leaves the literal, so
        /// LR.NewName would still return the old text. When renaming, change both together to keep
        /// the rule.
        /// </summary>
        public const string AccountNumberShort = "AccountNumberShort";
        /// <summary>
        /// C# forbids two members of one class from sharing a name, and each value copies its name,
        /// so no two constants here can hold the same value while the rule holds. Declaring a key a
        /// second time is therefore a compile error, not a silent second member with the same
        /// meaning.
        /// </summary>
        public const string Add = "Add";
        public const string AllItemsArePackedForDelivery = "AllItemsArePackedForDelivery";
        public const string AllLinesAreClosedForThisPickList = "AllLinesAreClosedForThisPickList";
        public const string APReserveInvoiceShort = "APReserveInvoiceShort";
        public const string ARInvoice = "ARInvoice";
        public const string ARInvoiceNotFound = "ARInvoiceNotFound";
        public const string ARReserveInvoice = "ARReserveInvoice";
        public const string ARReserveInvoiceShort = "ARReserveInvoiceShort";
        /// <summary>
        /// Entries run mostly in case-insensitive alphabetical order, but some sit apart from their
        /// neighbours, such as this AP entry after the AR ones and the two goods-return keys just
        /// below. Position means nothing to the compiler, so look a key up by name rather than by
        /// where it would fall alphabetically.
        /// </summary>
        public const string APReserveInvoiceVeryShort = "APReserveInvoiceVeryShort";

        public const string GoodsReturnShort = "GoodsReturnShort";
        public const string GoodsReturnRequestVeryShort = "GoodsReturnRequestVeryShort";

        public const string ARReserveInvoiceVeryShort = "ARReserveInvoiceVeryShort";
        public const string Back = "Back";
        /// <summary>
        /// The BarCodeNotContain... keys differ only in their trailing noun. String equality in
        /// .NET with == or string.Equals is ordinal and case-sensitive, so
        /// "BarCodeNotContainItemCode" and a variant with different capitals count as different
        /// keys. Copy spellings from these members rather than retyping them.
        /// </summary>
        public const string BarCodeNotContainBatchNumber = "BarCodeNotContainBatchNumber";
        public const string BarCodeNotContainBatchOrSerialNumber = "BarCodeNotContainBatchOrSerialNumber";
        public const string BarCodeNotContainItemCode = "BarCodeNotContainItemCode";
        public const string BarCodeNotContainSerialNumber = "BarCodeNotContainSerialNumber";
        public const string BarCodeNotExistForItem = "BarCodeNotExistForItem";
        public const string Batch = "Batch";
        public const string BatchDeliveryShort = "BatchDeliveryShort";
        public const string BatchDetailsShort = "BatchDetailsShort";
        public const string BatchIDNotFound = "BatchIDNotFound";
        public const string BatchMustBeSameAsRecommendedBatch = "BatchMustBeSameAsRecommendedBatch";
        public const string BatchNumber = "BatchNumber";
        /// <summary>
        /// The BatchNumberMustBeTheSameAsInThe... pair has parallel families for location
        /// (LocationMustBeTheSameAsInThe...) and serial number
        /// (SerialNumberMustBeTheSameAsInThe...), each with an ARInvoice and a Delivery form. The
        /// six are independent constants, so a document form added to one family does not appear in
        /// the other two until it is declared there.
        /// </summary>
        public const string BatchNumberMustBeTheSameAsInTheARInvoice = "BatchNumberMustBeTheSameAsInTheARInvoice";
        public const string BatchNumberMustBeTheSameAsInTheDelivery = "BatchNumberMustBeTheSameAsInTheDelivery";
        public const string BatchNumberNotFoundInList = "BatchNumberNotFoundInList";
        public const string BatchNumberShort = "BatchNumberShort";
        public const string BatchOrSerial = "BatchOrSerial";
        public const string BatchOrSerialNotFound = "BatchOrSerialNotFound";
        public const string BatchOrSerialShort = "BatchOrSerialShort";
        public const string BatchShort = "BatchShort";
        public const string BatchTransferShort = "BatchTransferShort";
        public const string Bin = "Bin";
        public const string BinAttributesShort = "BinAttributesShort";
        /// <summary>
        /// Length variants of one caption are separate keys, told apart only by a Short or
        /// VeryShort suffix, as with BinAttributesShort and BinAttributesVeryShort. Nothing
        /// connects them, so each variant is added, renamed or removed on its own line.
        /// </summary>
        public const string BinAttributesVeryShort = "BinAttributesVeryShort";
        public const string BinCanNotBeDeactivated = "BinCanNotBeDeactivated";
        public const string BinCode = "BinCode";
        public const string BinCodeFilterShort = "BinCodeFilterShort";
        public const string BinLocation = "BinLocation";
        public const string BinLocationFromShort = "BinLocationFromShort";
        /// <summary>
        /// The BinLocation... keys for lookup outcomes (IDIsNotInWarehouse, IDNotFound,
        /// IDNotFoundInList, OrItemNotFound, OrWarehouseIDNotFound, StocksNotFound) are distinct
        /// values. Picking a neighbouring member changes the text a caller passes on, even where
        /// the names look alike.
        /// </summary>
        public const string BinLocationIDIsNotInWarehouse = "BinLocationIDIsNotInWarehouse";
        public const string BinLocationIDNotFound = "BinLocationIDNotFound";
        public const string BinLocationIDNotFoundInList = "BinLocationIDNotFoundInList";
        public const string BinLocationMustBeSameAsRecommendedBinLocation = "BinLocationMustBeSameAsRecommendedBinLocation";
        public const string BinLocationOrItemNotFound = "BinLocationOrItemNotFound";
        public const string BinLocationOrWarehouseIDNotFound = "BinLocationOrWarehouseIDNotFound";
        public const string BinLocationShort = "BinLocationShort";
        public const string BinLocationShouldBeInWarehouse = "BinLocationShouldBeInWarehouse";
        public const string BinLocationStocksNotFound = "BinLocationStocksNotFound";
        public const string BinLocationToShort = "BinLocationToShort";
        public const string BinOrItemCode = "BinOrItemCode";
        public const string BinsAreRestrictedMustSelectFromList = "BinsAreRestrictedMustSelectFromList";
        public const string BusinessPartnerSelection = "BusinessPartnerSelection";
        public const string BusinessPlace = "BusinessPlace";
        public const string BusinessPlaceAlreadyAssignedForUser = "BusinessPlaceAlreadyAssignedForUser";
        public const string BusinessPlaceSelectionShort = "BusinessPlaceSelectionShort";
        public const string C = "C";
        public const string Cancel = "Cancel";
        public const string Choose = "Choose";
        public const string ClearLine = "ClearLine";
        public const string ClearPackage = "ClearPackage";
        public const string ClientVersion = "ClientVersion";
        public const string Closed = "Closed";
        public const string Company = "Company";
        /// <summary>
        /// The CouldNot... run names one failed operation per member, and the Delete forms also
        /// name the document and line type. For example, ...DeliveryLinesForSalesOrderLine sits
        /// beside ...DeliveryLinesForARReserveInvoiceLine. There is no parameter for the document
        /// kind: a new kind needs its own constant, with a value that matches its name.
        /// </summary>
        public const string CouldNotClearPreparedPickListLine = "CouldNotClearPreparedPickListLine";
        public const string CouldNotConnectToServerPleaseVerifyURL = "CouldNotConnectToServerPleaseVerifyURL";
        public const string CouldNotCreateSerialNumber = "CouldNotCreateSerialNumber";
        public const string CouldNotDeleteItemFromInventoryCounting = "CouldNotDeleteItemFromInventoryCounting";
        public const string CouldNotDeletePreparedCreditNotesForARInvoiceLines = "CouldNotDeletePreparedCreditNotesForARInvoiceLines";
        public const string CouldNotDeletePreparedDeliveryLines = "CouldNotDeletePreparedDeliveryLines";
        public const string CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine = "CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine";
        public const string CouldNotDeletePreparedDeliveryLinesForSalesOrderLine = "CouldNotDeletePreparedDeliveryLinesForSalesOrderLine";
        public const string CouldNotDeletePreparedGoodsIssueLines = "CouldNotDeletePreparedGoodsIssueLines";
        public const string CouldNotDeletePreparedGoodsReceiptLines = "CouldNotDeletePreparedGoodsReceiptLines";
        public const string CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine = "CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine";
        public const string CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine = "CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine";
        /// <summary>
        /// The CouldNotDeletePreparedMobileTransactionsFor... subset names a single line, while the
        /// CouldNotDeletePrepared...Lines entries around it name a set of lines. The two subsets
        /// stay distinct keys even where the same document appears in both, as with Delivery and
        /// GoodsReceiptPO.
        /// </summary>
        public const string CouldNotDeletePreparedMobileTransactionsForDeliveryLine = "CouldNotDeletePreparedMobileTransactionsForDeliveryLine";
        public const string CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine = "CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine";
        public const string CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine = "CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine";
        public const string CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine = "CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine";
        public const string CouldNotDeletePreparedMobileTransactionsForSalesOrderLine = "CouldNotDeletePreparedMobileTransactionsForSalesOrderLine";
        public const string CouldNotDeletePreparedProductionOrderLines = "CouldNotDeletePreparedProductionOrderLines";
        public const string CouldNotDeletePreparedSalesOrder = "CouldNotDeletePreparedSalesOrder";
        public const string CouldNotDeletePreparedSalesReturnsForDeliveryLines = "CouldNotDeletePreparedSalesReturnsForDeliveryLines";
        public const string CouldNotDeletePreparedStockTransferLinesForSalesOrder = "CouldNotDeletePreparedStockTransferLinesForSalesOrder";
        public const string CouldNotDeletePreparedStockTransferLinesForStockTransferRequest = "CouldNotDeletePreparedStockTransferLinesForStockTransferRequest";
        public const string CouldNotDeletePreparedStockTransferLinesSerial = "CouldNotDeletePreparedStockTransferLinesSerial";
        /// <summary>
        /// Most CouldNotFindPreparedOrPendingTransactionRowsFor... members have a like-named
        /// NoTransactionsCreatedFor... member further down for the same document kind, such as
        /// ARInvoice, Delivery or StockTransfers. The two runs are declared separately, so adding a
        /// document kind to one run does not add it to the other.
        /// </summary>
        public const string CouldNotFindPreparedOrPendingTransactionRowsForARInvoice = "CouldNotFindPreparedOrPendingTransactionRowsForARInvoice";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice = "CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForDelivery = "CouldNotFindPreparedOrPendingTransactionRowsForDelivery";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder = "CouldNotFindPreparedOrPendingTransactionRowsForProductionOrder";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments = "CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder = "CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForGoodsReturnRequestDocuments = "CouldNotFindPreparedOrPendingTransactionRowsForGoodsReturnRequestDocuments";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest = "CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest";
        public const string CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers = "CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers";
        public const string CouldNotGetDatabasesFromServer = "CouldNotGetDatabasesFromServer";
        public const string CouldNotPostDelivery = "CouldNotPostDelivery";
        public const string CouldNotPostGoodsIssue = "CouldNotPostGoodsIssue";
        public const string CouldNotPostGoodsReceipt = "CouldNotPostGoodsReceipt";
        public const string CouldNotPostGoodsReceiptPO = "CouldNotPostGoodsReceiptPO";
        public const string CouldNotPostSalesOrder = "CouldNotPostSalesOrder";
        public const string CouldNotSetQuantities = "CouldNotSetQuantities";
        /// <summary>
        /// Count, CountDate, CountDateIsInvalid, Counted, Counter, CounterShort, CountItems and
        /// CountType share a stem but are unrelated members. As with DocDate and DocDateIsInvalid,
        /// or DueDate and DueDateIsInvalid, a field caption and its matching validation key are two
        /// constants, and renaming one does not rename the other.
        /// </summary>
        public const string Count = "Count";
        public const string CountDate = "CountDate";
        public const string CountDateIsInvalid = "CountDateIsInvalid";
        public const string Counted = "Counted";
        public const string Counter = "Counter";
        public const string CounterShort = "CounterShort";
        public const string CountItems = "CountItems";
        public const string CountType = "CountType";
        public const string CreateBatchSalesOrderShort = "CreateBatchSalesOrderShort";
        public const string CreateDelivery = "CreateDelivery";
        public const string CreateDeliveryFromScratchShort = "CreateDeliveryFromScratchShort";
        public const string CreateDeliveryFromScratchVeryShort = "CreateDeliveryFromScratchVeryShort";
        public const string CreateGoodsReceiptPOShort = "CreateGoodsReceiptPOShort";
        public const string CreditNote = "CreditNote";
        public const string Customer = "Customer";
        public const string CustomerIDNotFound = "CustomerIDNotFound";
        public const string CustomerIsInactive = "CustomerIsInactive";
        public const string CustomerShort = "CustomerShort";
        public const string Date = "Date";
        /// <summary>
        /// Inside the body of LR, the simple name DateTime binds to this string constant rather
        /// than to System.DateTime, because members of the enclosing class are found before types
        /// from imported namespaces. Any expression added to this class that needs the struct, such
        /// as DateTime.Now, must write System.DateTime or it will not compile.
        /// </summary>
        public const string DateTime = "DateTime";
        public const string Delete = "Delete";
        public const string Deliver = "Deliver";
        public const string Delivered = "Delivered";
        public const string DeliveredShort = "DeliveredShort";
        public const string Deliveries = "Deliveries";
        public const string DeliverPickList = "DeliverPickList";
        public const string Delivery = "Delivery";
        public const string DeliveryDateShort = "DeliveryDateShort";
        /// <summary>
        /// Not every caption exists at every length. DeliveryFromSO has Short and VeryShort forms.
        /// DeliveryFromSORes has only the plain form. DeliveryFromSOResInv exists only as Short and
        /// VeryShort. Asking for a length that is not declared is a compile error, not a fallback
        /// to another form.
        /// </summary>
        public const string DeliveryFromSO = "DeliveryFromSO";
        public const string DeliveryFromSORes = "DeliveryFromSORes";
        public const string DeliveryFromSOResInvShort = "DeliveryFromSOResInvShort";
        public const string DeliveryFromSOResInvVeryShort = "DeliveryFromSOResInvVeryShort";
        public const string DeliveryFromSOShort = "DeliveryFromSOShort";
        public const string DeliveryFromSOVeryShort = "DeliveryFromSOVeryShort";
        public const string DeliveryNotFound = "DeliveryNotFound";
        public const string Description = "Description";
        public const string DescriptionShort = "DescriptionShort";
        public const string Details = "Details";
        public const string DocDate = "DocDate";
        public const string DocDateIsInvalid = "DocDateIsInvalid";
        public const string DocNumShort = "DocNumShort";
        public const string DocumentNumberNotFound = "DocumentNumberNotFound";
        public const string GoodsReturnRequestDocumentNotFound = "GoodsReturnRequestDocumentNotFound";
        public const string DocumentNumberShort = "DocumentNumberShort";
        public const string Done = "Done";
        public const string DueDate = "DueDate";
        public const string DueDateIsInvalid = "DueDateIsInvalid";
        public const string DueDateShort = "DueDateShort";
        public const string E = "E";
        public const string EditLine = "EditLine";
        public const string Employee = "Employee";
        public const string EmployeeIsInactive = "EmployeeIsInactive";
        public const string EmployeeNotLicensed = "EmployeeNotLicensed";
        public const string EnterEarlierDate = "EnterEarlierDate";
        /// <summary>
        /// The Enter... keys only name input rules, such as a non-negative number or a value
        /// greater than zero. They are plain text, and nothing in this class checks a number
        /// against the range a name mentions.
        /// </summary>
        public const string EnterNonNegativeNumber = "EnterNonNegativeNumber";
        public const string EnterNumericValue = "EnterNumericValue";
        public const string EnterNumericValueGreaterThanZero = "EnterNumericValueGreaterThanZero";
        public const string EnterValidPackageNumber = "EnterValidPackageNumber";
        public const string FindStocks = "FindStocks";
        public const string Exit = "Exit";
        public const string Favourites = "Favourites";
        public const string Feedback = "Feedback";
        public const string Finish = "Finish";
        public const string FinishCountingForBinCodeFailed = "FinishCountingForBinCodeFailed";
        public const string FirstBin = "FirstBin";
        public const string FreeGoodsReceiptPOShort = "FreeGoodsReceiptPOShort";
        public const string From = "From";
        public const string FromAndToBinLocationsMustBeDifferent = "FromAndToBinLocationsMustBeDifferent";
        public const string FromBinLocation = "FromBinLocation";
        public const string FromBinLocationShort = "FromBinLocationShort";
        public const string GoodsIssue = "GoodsIssue";
        public const string GoodsReceipt = "GoodsReceipt";
        public const string GoodsReceiptPO = "GoodsReceiptPO";
        public const string GoodsReceiptPOPostShort = "GoodsReceiptPOPostShort";
        public const string GoodsReceiptPOShort = "GoodsReceiptPOShort";
        public const string GuidedQuickCounting = "GuidedQuickCounting";
        public const string GuidedQuickCountingShort = "GuidedQuickCountingShort";
        public const string HeadCodeShort = "HeadCodeShort";
        /// <summary>
        /// The generic IDNotFound key coexists with entity-specific ones such as BatchIDNotFound,
        /// ItemIDNotFound, SerialIDNotFound and WarehouseIDNotFound. They are separate keys with
        /// different text, so switching a call from one to another changes the string passed along.
        /// </summary>
        public const string IDNotFound = "IDNotFound";
        public const string Incoming = "Incoming";
        public const string IncomingRecommendationShort = "IncomingRecommendationShort";
        public const string InsufficientOpenQuantity = "InsufficientOpenQuantity";
        public const string InsufficientQuantity = "InsufficientQuantity";
        public const string InventoryCounter = "InventoryCounter";
        public const string InventoryCounterNotFound = "InventoryCounterNotFound";
        public const string InventoryCounterShort = "InventoryCounterShort";
        public const string InventoryCounting = "InventoryCounting";
        public const string InventoryTransactions = "InventoryTransactions";
        public const string IsInvalid = "IsInvalid";
        public const string Issue = "Issue";
        public const string IssuedShort = "IssuedShort";
        public const string IssueForProduction = "IssueForProduction";
        public const string IssueForProductionShort = "IssueForProductionShort";
        public const string IssueForProductionVeryShort = "IssueForProductionVeryShort";
        public const string Item = "Item";
        public const string ItemCode = "ItemCode";
        public const string ItemCodeMustBeTheSameAsInThePickListLine = "ItemCodeMustBeTheSameAsInThePickListLine";
        public const string ItemCodeMustBeTheSameAsInTheSalesOrderLine = "ItemCodeMustBeTheSameAsInTheSalesOrderLine";
        public const string ItemCodeNotFoundInList = "ItemCodeNotFoundInList";
        public const string ItemFilter = "ItemFilter";
        public const string ItemHasNoUoMGroupDefined = "ItemHasNoUoMGroupDefined";
        public const string ItemIDNotFound = "ItemIDNotFound";
        public const string ItemIsANonInventoryItem = "ItemIsANonInventoryItem";
        public const string ItemIsANonPurchaseItem = "ItemIsANonPurchaseItem";
        public const string ItemIsANonSalesItem = "ItemIsANonSalesItem";
        public const string ItemSelection = "ItemSelection";
        public const string ItemShort = "ItemShort";
        public const string ItemWithUoMNotFoundInList = "ItemWithUoMNotFoundInList";
        public const string Labels = "Labels";
        public const string LabelsWillBePrintedForBinLocations = "LabelsWillBePrintedForBinLocations";
        public const string LineCountShort = "LineCountShort";
        public const string LineNumShort = "LineNumShort";
        public const string Lines = "Lines";
        public const string Location = "Location";
        public const string LocationLabels = "LocationLabels";
        public const string LocationMustBeTheSameAsInTheARInvoice = "LocationMustBeTheSameAsInTheARInvoice";
        public const string LocationMustBeTheSameAsInTheDelivery = "LocationMustBeTheSameAsInTheDelivery";
        public const string LocationShort = "LocationShort";
        public const string Lock = "Lock";
        public const string LockBinLocationShort = "LockBinLocationShort";
        public const string LockBinLocationVeryShort = "LockBinLocationVeryShort";
        public const string Locked = "Locked";
        public const string Login = "Login";
        public const string Logout = "Logout";
        public const string MainMenu = "MainMenu";
        public const string MassTransferShort = "MassTransferShort";
        public const string MassTransferVeryShort = "MassTransferVeryShort";
        public const string Name = "Name";
        public const string NameFormat = "NameFormat";
        public const string New = "New";
        public const string News = "News";
        public const string NewPMXVersion = "NewPMXVersion";
        public const string NewsDescription = "NewsDescription";
        public const string No = "No";
        public const string NoDeliveriesHaveBeenCreated = "NoDeliveriesHaveBeenCreated";
        public const string NoEmployeeFoundForID = "NoEmployeeFoundForID";
        public const string NoIssueForProductionsHaveBeenCreated = "NoIssueForProductionsHaveBeenCreated";
        public const string NoLabelsWillBePrinted = "NoLabelsWillBePrinted";
        public const string NoStockTransfersHaveBeenCreated = "NoStockTransfersHaveBeenCreated";
        public const string NotAnLMSEmployee = "NotAnLMSEmployee";
        public const string NotAvailableInDemoMode = "NotAvailableInDemoMode";
        /// <summary>
        /// The four NotEnough...StockForItem keys differ by the stock measure in their names:
        /// allocated, available, current, or none. InsufficientOpenQuantity and
        /// InsufficientQuantity above differ in the same way. Each is its own value, so the member
        /// chosen fixes the text produced, however close the names are.
        /// </summary>
        public const string NotEnoughAllocatedStockForItem = "NotEnoughAllocatedStockForItem";
        public const string NotEnoughAvailableStockForItem = "NotEnoughAvailableStockForItem";
        public const string NotEnoughCurrentStockForItem = "NotEnoughCurrentStockForItem";
        public const string NotEnoughStockForItem = "NotEnoughStockForItem";
        public const string NothingToPost = "NothingToPost";
        /// <summary>
        /// This run lists its document kinds in alphabetical order, from ARInvoice to
        /// StockTransfers. That makes it straightforward to compare with the
        /// CouldNotFindPreparedOrPending... run above, whose members are not all in that order.
        /// </summary>
        public const string NoTransactionsCreatedForARInvoice = "NoTransactionsCreatedForARInvoice";
        public const string NoTransactionsCreatedForARReserveInvoice = "NoTransactionsCreatedForARReserveInvoice";
        public const string NoTransactionsCreatedForDelivery = "NoTransactionsCreatedForDelivery";
        public const string NoTransactionsCreatedForProductionOrder = "NoTransactionsCreatedForProductionOrder";
        public const string NoTransactionsCreatedForPurchaseDocuments = "NoTransactionsCreatedForPurchaseDocuments";
        public const string NoTransactionsCreatedForSalesOrder = "NoTransactionsCreatedForSalesOrder";
        public const string NoTransactionsCreatedForStockTransferRequest = "NoTransactionsCreatedForStockTransferRequest";
        public const string NoTransactionsCreatedForStockTransfers = "NoTransactionsCreatedForStockTransfers";
        public const string Of = "Of";
        /// <summary>
        /// Short common words such as OK, No and Yes are keys like any other. Const values are
        /// inlined at compile time, so editing one of these literals reaches another assembly only
        /// after that assembly is rebuilt against this one. Until then it keeps the old text.
        /// </summary>
        public const string OK = "OK";
        public const string Open = "Open";
        public const string OpenLines = "OpenLines";
        public const string OpenPickListLineTypesMustBeSame = "OpenPickListLineTypesMustBeSame";
        public const string OpenQuantityIsZero = "OpenQuantityIsZero";
        public const string OpenQuantityShort = "OpenQuantityShort";
        public const string Options = "Options";
        public const string OriginalBin = "OriginalBin";
        public const string OriginalWarehouseShort = "OriginalWarehouseShort";
        public const string Other = "Other";
        public const string Pack = "Pack";
        public const string Package = "Package";
        public const string PackedShort = "PackedShort";
        public const string Packing = "Packing";
        public const string PackSelected = "PackSelected";
        public const string Password = "Password";
        public const string PasswordInvalid = "PasswordInvalid";
        public const string Pick = "Pick";
        public const string Picked = "Picked";
        public const string PickedQuantityIsZero = "PickedQuantityIsZero";
        public const string Picking = "Picking";
        public const string PickingShort = "PickingShort";
        public const string PickingVeryShort = "PickingVeryShort";
        public const string PickList = "PickList";
        /// <summary>
        /// The PickList keys cover the list itself (PickList, PickListNo, PickListNumberShort), its
        /// state (PickListIsPending, PickListAlreadyTakenContinue, PickListLineIsAlreadyClosed) and
        /// a lookup failure (PickListNoNotFound). No and Number appear as different words in
        /// different members, so copy each spelling exactly as written.
        /// </summary>
        public const string PickListAlreadyTakenContinue = "PickListAlreadyTakenContinue";
        public const string PickListIsPending = "PickListIsPending";
        public const string PickListLineIsAlreadyClosed = "PickListLineIsAlreadyClosed";
        public const string PickListNo = "PickListNo";
        public const string PickListNoNotFound = "PickListNoNotFound";
        public const string PickListNumberShort = "PickListNumberShort";
        public const string PleaseAddBinAttributesToUpdate = "PleaseAddBinAttributesToUpdate";
        public const string PleaseEnterAValidServerURL = "PleaseEnterAValidServerURL";
        public const string PleaseFillAllRequiredFields = "PleaseFillAllRequiredFields";
        public const string PleaseFillField = "PleaseFillField";
        public const string PleaseFillItemCodeFirst = "PleaseFillItemCodeFirst";
        public const string PleasePickFirst = "PleasePickFirst";
        public const string PleaseScanAValidSerialNumberFirst = "PleaseScanAValidSerialNumberFirst";
        /// <summary>
        /// The Please... prompts are ordered case-insensitively, so PleaseSelectA...,
        /// PleaseSelectAn... and PleaseSelectAValid... interleave. A few, such as
        /// PleaseSelectAGoodsReturnRequestDocument, sit outside that order. To check whether a
        /// prompt already exists, search for its noun instead of scanning one sub-prefix.
        /// </summary>
        public const string PleaseSelectABatchOrSerialItem = "PleaseSelectABatchOrSerialItem";
        public const string PleaseSelectACompletedLine = "PleaseSelectACompletedLine";
        public const string PleaseSelectACustomer = "PleaseSelectACustomer";
        public const string PleaseSelectADatabase = "PleaseSelectADatabase";
        public const string PleaseSelectADelivery = "PleaseSelectADelivery";
        public const string PleaseSelectADeliveryToPost = "PleaseSelectADeliveryToPost";
        public const string PleaseSelectAGoodsIssueToPost = "PleaseSelectAGoodsIssueToPost";
        public const string PleaseSelectAGoodsReceiptPO = "PleaseSelectAGoodsReceiptPO";
        public const string PleaseSelectAGoodsReceiptPOToPost = "PleaseSelectAGoodsReceiptPOToPost";
        public const string PleaseSelectAGoodsReceiptToPost = "PleaseSelectAGoodsReceiptToPost";
        public const string PleaseSelectALineFirst = "PleaseSelectALineFirst";
        public const string PleaseSelectALocationWithAvailableStocks = "PleaseSelectALocationWithAvailableStocks";
        public const string PleaseSelectAnARInvoice = "PleaseSelectAnARInvoice";
        public const string PleaseSelectANonBinManagedWarehouse = "PleaseSelectANonBinManagedWarehouse";
        public const string PleaseSelectANormalItem = "PleaseSelectANormalItem";
        public const string PleaseSelectAPickList = "PleaseSelectAPickList";
        public const string PleaseSelectAPrinterFirst = "PleaseSelectAPrinterFirst";
        public const string PleaseSelectAProductionOrderFirst = "PleaseSelectAProductionOrderFirst";
        public const string PleaseSelectAPurchaseDocumentFirst = "PleaseSelectAPurchaseDocumentFirst";
        public const string PleaseSelectAPurchaseOrderFirst = "PleaseSelectAPurchaseOrderFirst";
        public const string PleaseSelectASalesDocumentFirst = "PleaseSelectASalesDocumentFirst";
        public const string PleaseSelectASalesOrderToPost = "PleaseSelectASalesOrderToPost";
        public const string PleaseSelectAGoodsReturnRequestDocument = "PleaseSelectAGoodsReturnRequestDocument";
        public const string PleaseSelectAStockTransferRequest = "PleaseSelectAStockTransferRequest";
        public const string PleaseSelectASupplier = "PleaseSelectASupplier";
        public const string PleaseSelectAValidationTypeDocument = "PleaseSelectAValidationTypeDocument";
        public const string PleaseSelectAValidBatchOrSerialFirst = "PleaseSelectAValidBatchOrSerialFirst";
        public const string PleaseSelectAValidBinLocationFirst = "PleaseSelectAValidBinLocationFirst";
        public const string PleaseSelectAValidFromLocationFirst = "PleaseSelectAValidFromLocationFirst";
        public const string PleaseSelectAValidItemFirst = "PleaseSelectAValidItemFirst";
        public const string PleaseSelectAValidSerialNumber = "PleaseSelectAValidSerialNumber";
        public const string PleaseSelectAValidSerialNumberFromBinLocation = "PleaseSelectAValidSerialNumberFromBinLocation";
        public const string PleaseSelectAValidToLocationFirst = "PleaseSelectAValidToLocationFirst";
        public const string PleaseSelectAValidWarehouseFirst = "PleaseSelectAValidWarehouseFirst";
        public const string PleaseSelectBusinessPlaceFirst = "PleaseSelectBusinessPlaceFirst";
        public const string PleaseSelectDocumentsToPost = "PleaseSelectDocumentsToPost";
        public const string PleaseSelectInventoryTransferTargetLocation = "PleaseSelectInventoryTransferTargetLocation";
        public const string PleaseSelectLanguage = "PleaseSelectLanguage";
        public const string PleaseSelectStock = "PleaseSelectStock";
        public const string PleaseSelectTheCorrectQuantity = "PleaseSelectTheCorrectQuantity";
        public const string PleaseSelectWindowLayout = "PleaseSelectWindowLayout";
        /// <summary>
        /// PleaseSetValidNumericDataForTimeout and PleaseSetValidNumericDataForTwoDigitYearMax are
        /// text keys only. They hold no timeout or year value, and the settings they name are not
        /// stored in this class.
        /// </summary>
        public const string PleaseSetValidNumericDataForTimeout = "PleaseSetValidNumericDataForTimeout";
        public const string PleaseSetValidNumericDataForTwoDigitYearMax = "PleaseSetValidNumericDataForTwoDigitYearMax";
        public const string PleaseTypeAValidBatchNumberFirst = "PleaseTypeAValidBatchNumberFirst";
        public const string PleaseTypeAValidEmployeeIDFirst = "PleaseTypeAValidEmployeeIDFirst";
        public const string Post = "Post";
        public const string PostOpenStockTransfers = "PostOpenStockTransfers";
        public const string PostTransfer = "PostTransfer";
        public const string PostTransferShort = "PostTransferShort";
        /// <summary>
        /// The PreparationOf...Failed run names one failing step per document or operation kind,
        /// from ARInvoiceLines to StockTransferLines. As in the other families, the kind is part of
        /// the identifier, so there is no shared key to reuse when a new kind is added.
        /// </summary>
        public const string PreparationOfARInvoiceLinesFailed = "PreparationOfARInvoiceLinesFailed";
        public const string PreparationOfCreditNoteFailed = "PreparationOfCreditNoteFailed";
        public const string PreparationOfDeliveryLinesFailed = "PreparationOfDeliveryLinesFailed";
        public const string PreparationOfGoodsIssueLinesFailed = "PreparationOfGoodsIssueLinesFailed";

        public const string PreparationOfGoodsReceiptLinesFailed = "PreparationOfGoodsReceiptLinesFailed";
        public const string PreparationOfGoodsReturnLinesFailed = "PreparationOfGoodsReturnLinesFailed";
        public const string PreparationOfPickListLinePickingFailed = "PreparationOfPickListLinePickingFailed";
        public const string PreparationOfProductionOrderLinesFailed = "PreparationOfProductionOrderLinesFailed";
        public const string PreparationOfReceiptFromProductionFailed = "PreparationOfReceiptFromProductionFailed";
        public const string PreparationOfReturnComponentsFailed = "PreparationOfReturnComponentsFailed";
        public const string PreparationOfSalesReturnsFailed = "PreparationOfSalesReturnsFailed";
        public const string PreparationOfStockTransferLinesFailed = "PreparationOfStockTransferLinesFailed";
        /// <summary>
        /// The PreparedQuantitiesSuccessfullyDeletedFor... members name the success outcome per
        /// line type, next to the CouldNotDelete... failures earlier. The two families spell line
        /// types differently: APReserveInvoiceLine here, GoodsReceiptLinesForAPReserveInvoiceLine
        /// there. Match each name exactly rather than deriving one from the other.
        /// </summary>
        public const string PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine = "PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine";
        public const string PreparedQuantitiesSuccessfullyDeletedForDeliveryLine = "PreparedQuantitiesSuccessfullyDeletedForDeliveryLine";
        public const string PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine";
        public const string PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine";
        public const string PreparedQuantitiesSuccessfullyDeletedForGoodsReturnLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsReturnLine";
        public const string PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine = "PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine";
        public const string PreparedQuantitiesSuccessfullyDeletedForPickListLine = "PreparedQuantitiesSuccessfullyDeletedForPickListLine";
        public const string PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine = "PreparedQuantitiesSuccessfullyDeletedForProductionOrderLine";
        public const string PreparedStockTransferLinesForSalesOrderDeleted = "PreparedStockTransferLinesForSalesOrderDeleted";
        public const string PreparedStockTransferLinesForStockTransferRequestDeleted = "PreparedStockTransferLinesForStockTransferRequestDeleted";
        public const string PriceAccountShort = "PriceAccountShort";
        public const string Print = "Print";
        public const string Printer = "Printer";
        public const string PrinterSelection = "PrinterSelection";
        public const string PrinterSelectionShort = "PrinterSelectionShort";
        public const string PrintLabels = "PrintLabels";
        public const string PrintLabelsShort = "PrintLabelsShort";
        public const string PrintLabelsVeryShort = "PrintLabelsVeryShort";
        public const string Product = "Product";
        public const string ProductIDNotFound = "ProductIDNotFound";
        public const string Production = "Production";
        public const string ProductionOrder = "ProductionOrder";
        public const string ProductionOrderNumberNotFound = "ProductionOrderNumberNotFound";
        public const string ProductionOrderNumberShort = "ProductionOrderNumberShort";
        public const string ProductionOrderShort = "ProductionOrderShort";
        public const string ProductionOrderVeryShort = "ProductionOrderVeryShort";
        public const string PurchaseDocumentNotFound = "PurchaseDocumentNotFound";
        public const string PurchaseOrder = "PurchaseOrder";
        public const string PurchaseOrderNotFound = "PurchaseOrderNotFound";
        public const string PurchaseOrderShort = "PurchaseOrderShort";
        public const string PurchaseOrderVeryShort = "PurchaseOrderVeryShort";
        public const string Purchasing = "Purchasing";
        public const string Quantity = "Quantity";
        /// <summary>
        /// The eight QuantityExceeds... keys split by what the quantity is compared with: document,
        /// issued, open or released quantity. The open-quantity keys also split by scope, bin
        /// location or warehouse, each with or without a trailing Batch. They only name these
        /// cases; no comparison is made here.
        /// </summary>
        public const string QuantityExceedsDocumentQuantity = "QuantityExceedsDocumentQuantity";
        public const string QuantityExceedsIssuedQuantity = "QuantityExceedsIssuedQuantity";
        public const string QuantityExceedsOpenQuantity = "QuantityExceedsOpenQuantity";
        public const string QuantityExceedsOpenQuantityForBinLocation = "QuantityExceedsOpenQuantityForBinLocation";
        public const string QuantityExceedsOpenQuantityForBinLocationBatch = "QuantityExceedsOpenQuantityForBinLocationBatch";
        public const string QuantityExceedsOpenQuantityForWarehouse = "QuantityExceedsOpenQuantityForWarehouse";
        public const string QuantityExceedsOpenQuantityForWarehouseBatch = "QuantityExceedsOpenQuantityForWarehouseBatch";
        public const string QuantityExceedsReleasedQuantity = "QuantityExceedsReleasedQuantity";
        public const string QuantityShort = "QuantityShort";
        public const string QueryStocks = "QueryStocks";
        public const string QueryStocksShort = "QueryStocksShort";
        public const string QueryStocksVeryShort = "QueryStocksVeryShort";
        public const string QuickCounting = "QuickCounting";
        public const string QuickCountingShort = "QuickCountingShort";
        public const string ReceiptByProductsShort = "ReceiptByProductsShort";
        public const string ReceiptByProductsVeryShort = "ReceiptByProductsVeryShort";
        public const string ReceiptFromProduction = "ReceiptFromProduction";
        public const string ReceiptFromProductionShort = "ReceiptFromProductionShort";
        public const string ReceiptFromProductionVeryShort = "ReceiptFromProductionVeryShort";
        public const string Receive = "Receive";
        public const string Received = "Received";
        public const string ReceivedShort = "ReceivedShort";
        public const string Recommendations = "Recommendations";
        /// <summary>
        /// RecommendedBatchShort, RecommendedBinShort and RecommendedSerialShort sit alongside
        /// BatchMustBeSameAsRecommendedBatch and BinLocationMustBeSameAsRecommendedBinLocation
        /// declared earlier. RecommendedSerials is plural while RecommendedSerialShort is singular,
        /// and each spelling must be used exactly as declared.
        /// </summary>
        public const string RecommendedBatchShort = "RecommendedBatchShort";
        public const string RecommendedBinShort = "RecommendedBinShort";
        public const string RecommendedSerials = "RecommendedSerials";
        public const string RecommendedSerialShort = "RecommendedSerialShort";
        public const string Rejected = "Rejected";
        public const string Reload = "Reload";
        public const string Remarks = "Remarks";
        public const string RemindMeLater = "RemindMeLater";
        public const string Replenishment = "Replenishment";
        public const string ReplenishmentRecommendationShort = "ReplenishmentRecommendationShort";
        public const string RequestNumber = "RequestNumber";
        public const string RequestNumberNotFound = "RequestNumberNotFound";
        public const string RequestNumberShort = "RequestNumberShort";
        public const string ReserveInvoiceVeryShort = "ReserveInvoiceVeryShort";

        public const string Resume = "Resume";

        public const string Return = "Return";
        public const string ReturnComponents = "ReturnComponents";
        public const string ReturnComponentsShort = "ReturnComponentsShort";
        public const string ReturnComponentsVeryShort = "ReturnComponentsVeryShort";
        public const string ReturnedShort = "ReturnedShort";
        public const string Roadmap = "Roadmap";
        public const string SalesDocumentNotFound = "SalesDocumentNotFound";
        public const string SalesOrder = "SalesOrder";
        public const string SalesOrderIssue = "SalesOrderIssue";
        public const string SalesOrderIssueShort = "SalesOrderIssueShort";
        public const string SalesOrderIssueVeryShort = "SalesOrderIssueVeryShort";
        public const string SalesOrderUpdateFailed = "SalesOrderUpdateFailed";
        public const string SalesOrderVeryShort = "SalesOrderVeryShort";
        public const string SalesReturn = "SalesReturn";
        public const string SalesReturnShort = "SalesReturnShort";
        public const string SalesReturnVeryShort = "SalesReturnVeryShort";
        public const string SalesReturnByRequest = "SalesReturnByRequest";
        public const string SalesReturnByRequestShort = "SalesReturnByRequestShort";
        public const string SalesReturnByRequestVeryShort = "SalesReturnByRequestVeryShort";
        public const string ScanItemFirst = "ScanItemFirst";
        public const string ScannedItemCodeIsDifferentFromSelectedLinesItemCode = "ScannedItemCodeIsDifferentFromSelectedLinesItemCode";
        public const string Search = "Search";
        public const string SearchReturnedNoResult = "SearchReturnedNoResult";
        public const string Select = "Select";
        public const string SelectedSerials = "SelectedSerials";
        public const string SelectItemsToPack = "SelectItemsToPack";
        public const string SerialBatchDetails = "SerialBatchDetails";
        public const string SerialIDNotFound = "SerialIDNotFound";
        public const string SerialNumber = "SerialNumber";
        /// <summary>
        /// The SerialNumber... run mixes lookup outcomes (AlreadyOnStock, AlreadyPrepared,
        /// AlreadyScanned, DoesNotExistInBinLocation, Unavailable) with the ARInvoice and Delivery
        /// match keys. Each is a distinct string, and the three Already... forms differ only in
        /// their last word.
        /// </summary>
        public const string SerialNumberAlreadyOnStock = "SerialNumberAlreadyOnStock";
        public const string SerialNumberAlreadyPrepared = "SerialNumberAlreadyPrepared";
        public const string SerialNumberAlreadyScanned = "SerialNumberAlreadyScanned";
        public const string SerialNumberDoesNotExistInBinLocation = "SerialNumberDoesNotExistInBinLocation";
        public const string SerialNumberMustBeTheSameAsInTheARInvoice = "SerialNumberMustBeTheSameAsInTheARInvoice";
        public const string SerialNumberMustBeTheSameAsInTheDelivery = "SerialNumberMustBeTheSameAsInTheDelivery";
        public const string SerialNumberShort = "SerialNumberShort";
        public const string SerialNumberUnavailable = "SerialNumberUnavailable";
        public const string SerialShort = "SerialShort";
        public const string SessionExpired = "SessionExpired";
        /// <summary>
        /// SOBatchTransfer and SOTransfer each come in a plain and a Short form. As elsewhere, the
        /// Short form is its own constant and is not derived from the plain one at run time.
        /// </summary>
        public const string SOBatchTransfer = "SOBatchTransfer";
        public const string SOBatchTransferShort = "SOBatchTransferShort";
        public const string SOTransfer = "SOTransfer";
        public const string SOTransferShort = "SOTransferShort";
        public const string SourceAndTargetLocationsMustBeDifferent = "SourceAndTargetLocationsMustBeDifferent";
        public const string Status = "Status";
        public const string StockCounting = "StockCounting";
        public const string StockCountingShort = "StockCountingShort";
        public const string StockCountingVeryShort = "StockCountingVeryShort";
        public const string StockInfo = "StockInfo";
        public const string StockNotFound = "StockNotFound";
        public const string StockTransfer = "StockTransfer";
        public const string StockTransferList = "StockTransferList";
        public const string StockTransferListShort = "StockTransferListShort";
        public const string StockTransferListVeryShort = "StockTransferListVeryShort";

        public const string StockTransferRequestVeryShort = "StockTransferRequestVeryShort";
        public const string StockTransfers = "StockTransfers";
        public const string StockTransferShort = "StockTransferShort";
        public const string StockTransferVeryShort = "StockTransferVeryShort";
        /// <summary>
        /// SuccessfullyCreated... and SuccessfullyPosted... are separate sets, told apart by their
        /// verb. The noun is plural in most members but singular in SuccessfullyPostedGoodsReturn,
        /// so take spellings from these identifiers instead of inferring them from a pattern.
        /// </summary>
        public const string SuccessfullyCreatedGoodsIssues = "SuccessfullyCreatedGoodsIssues";
        public const string SuccessfullyCreatedGoodsReceiptPOs = "SuccessfullyCreatedGoodsReceiptPOs";
        public const string SuccessfullyCreatedGoodsReceipts = "SuccessfullyCreatedGoodsReceipts";
        public const string SuccessfullyPostedCreditNotes = "SuccessfullyPostedCreditNotes";
        public const string SuccessfullyPostedDeliveries = "SuccessfullyPostedDeliveries";
        public const string SuccessfullyPostedGoodsReceiptPOs = "SuccessfullyPostedGoodsReceiptPOs";
        public const string SuccessfullyPostedIssueForProductions = "SuccessfullyPostedIssueForProductions";
        public const string SuccessfullyPostedProductionOrders = "SuccessfullyPostedProductionOrders";
        public const string SuccessfullyPostedReceiptFromProductions = "SuccessfullyPostedReceiptFromProductions";
        public const string SuccessfullyPostedSalesOrders = "SuccessfullyPostedSalesOrders";
        public const string SuccessfullyPostedSalesReturns = "SuccessfullyPostedSalesReturns";
        public const string SuccessfullyPostedGoodsReturn = "SuccessfullyPostedGoodsReturn";
        public const string SuccessfullyPostedStockTransfers = "SuccessfullyPostedStockTransfers";
        public const string SuccessfullySavedSettings = "SuccessfullySavedSettings";
        public const string SuccessfullyUpdatedBinAttributes = "SuccessfullyUpdatedBinAttributes";
        public const string Supplier = "Supplier";
        public const string SupplierIDNotFound = "SupplierIDNotFound";
        public const string SRRequest = "SRRequest";
        public const string SRRDate = "SRRDate";
        public const string SupplierIsInactive = "SupplierIsInactive";
        public const string SupplierShort = "SupplierShort";
        public const string Survey = "Survey";
        public const string SurveyDescription = "SurveyDescription";
        public const string SurveyLong = "SurveyLong";
        public const string SyncMobilePickingDataFailed = "SyncMobilePickingDataFailed";
        public const string To = "To";
        public const string ToBinLocation = "ToBinLocation";
        public const string ToBinLocationShort = "ToBinLocationShort";
        public const string Total = "Total";
        public const string TotalQuantity = "TotalQuantity";
        public const string TotalQuantityShort = "TotalQuantityShort";
        public const string TotalShort = "TotalShort";
        public const string Transfer = "Transfer";
        public const string TransferLine = "TransferLine";
        public const string TransferLineShort = "TransferLineShort";
        public const string Transferred = "Transferred";
        public const string TransferredQuantity = "TransferredQuantity";
        public const string TransferredQuantityShort = "TransferredQuantityShort";
        public const string TransferredShort = "TransferredShort";
        public const string TransferStocks = "TransferStocks";
        /// <summary>
        /// As with DateTime, Type binds to this constant wherever it appears in an expression
        /// inside LR. A call such as Type.GetType(...) written in this class would resolve against
        /// a string and not compile, so System.Type must be spelled out. Code outside LR and its
        /// subclasses reaches the constant as LR.Type, so the shadowing stays within them.
        /// </summary>
        public const string Type = "Type";
        public const string Unlock = "Unlock";
        public const string Unlocked = "Unlocked";
        public const string UoM = "UoM";
        public const string UoMCodeShort = "UoMCodeShort";
        public const string UoMGroup = "UoMGroup";
        public const string UoMSelection = "UoMSelection";
        public const string Update = "Update";
        public const string UpdateShort = "UpdateShort";
        public const string User = "User";
        public const string UserName = "UserName";
        public const string ValidationCount = "ValidationCount";
        public const string Warehouse = "Warehouse";
        /// <summary>
        /// Direction keys run in parallel pairs: WarehouseFrom with WarehouseTo, WarehouseFromShort
        /// with WarehouseToShort, and WarehouseFromShouldBe with WarehouseToShouldBe, matching
        /// FromBinLocation and ToBinLocation earlier. Nothing ties the halves together, so a
        /// variant added for one direction does not exist for the other until it is declared.
        /// </summary>
        public const string WarehouseFrom = "WarehouseFrom";
        public const string WarehouseFromShort = "WarehouseFromShort";
        public const string WarehouseFromShouldBe = "WarehouseFromShouldBe";
        public const string WarehouseIDNotFound = "WarehouseIDNotFound";
        public const string WarehouseIsBinActivated = "WarehouseIsBinActivated";
        public const string WarehouseOrBinLocationFromShort = "WarehouseOrBinLocationFromShort";
        public const string WarehouseOrBinLocationShort = "WarehouseOrBinLocationShort";
        public const string WarehouseOrBinLocationToShort = "WarehouseOrBinLocationToShort";
        public const string WarehouseSelection = "WarehouseSelection";
        public const string WarehouseShort = "WarehouseShort";
        public const string WarehouseTo = "WarehouseTo";
        public const string WarehouseToShort = "WarehouseToShort";
        public const string WarehouseToShouldBe = "WarehouseToShouldBe";
        public const string Yes = "Yes";
        /// <summary>
        /// These two goods-return keys follow Yes instead of their alphabetical places. They are
        /// ordinary members, and the long
        /// CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine literal must still match
        /// its identifier exactly.
        /// </summary>
        public const string GoodsReturnRequestShort = "GoodsReturnRequestShort";
        public const string CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine = "CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine";
        #region Version 19.13 - Fiscal Printer

        /// <summary>
        /// #region and #endregion only fold text in editors and compile to nothing. The three
        /// constants inside are ordinary LR members with no extra scope or prefix, reached as
        /// LR.PoiCodeMustBeAPositiveNumberUpToFiveDigits and so on.
        /// </summary>
        public const string PoiCodeMustBeAPositiveNumberUpToFiveDigits = "PoiCodeMustBeAPositiveNumberUpToFiveDigits";

        /// <summary>
        /// The longer the identifier, the easier a one-character slip between name and literal is
        /// to miss. Comparing the literal with
        /// nameof(FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom)
        /// shows whether the two still agree. The rule this name spells out, a digit limit and an
        /// ordering against FolioNoFrom, is not checked anywhere in this class.
        /// </summary>
        public const string FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom = "FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom";

        public const string FolioNoFromMustBeAPositiveNumberUpToEightDigits = "FolioNoFromMustBeAPositiveNumberUpToEightDigits";
        #endregion
    }
}
