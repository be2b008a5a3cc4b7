/*
 * Declares the one entry point through which application logic opens screens and reaches shared UI
 * services. Besides logging at three levels, message boxes, text translation, date parsing and a
 * suspend and resume pair, it has a New...Screen method for each screen. Each of those methods
 * takes an events object of a type made for that screen, plus any flags the screen needs when it
 * is built. None of the creation methods returns the screen, so the caller keeps no reference to
 * it after the call. Read-only properties give the previous screen as a string and the last key as
 * an int.
 */
using System;
using BxServiceCommon.Data;
using BXMobileLMSData;
using MelneTor.Events;
using System.Collections.Generic;

namespace MelneTor.Screens
{
	public interface IScreenFactory
	{
		/// <summary>
		/// Only a getter is declared, so consumers can read this value but cannot set it through
		/// this interface.
		/// </summary>
		string PreviousScreen { get; }

		/// <summary>
		/// The key is given as a plain int. The interface fixes no mapping from values to keys, so
		/// any comparison depends on the key codes the implementation uses.
		/// </summary>
		int LastKeyPressed { get; }

		/// <summary>
		/// ISplashScreen declares the same signature. This one sits on the factory rather than on a
		/// single screen.
		/// </summary>
		void SetAdminInfo(AdminInfo adminInfo);

		/// <summary>
		/// The Log methods below all take the same pair of strings at three levels: error, warning
		/// and information. Keeping details apart from message lets a caller pass a short text and
		/// a longer one separately.
		/// </summary>
		void LogError(string message, string details);

		void LogWarning(string message, string details);

		void LogInformation(string message, string details);

        /// <summary>
        /// The Show methods match the Log methods' parameters one for one, so a caller that both
        /// logs and displays a problem can pass the same two strings to each.
        /// </summary>
        void ShowErrorMessage(string message, string details);

        void ShowWarningMessage(string message, string details);

        void ShowInformationMessage(string message, string details);

        /// <summary>
        /// Unlike the Show methods, it takes no details string and returns a bool. It is the only
        /// message method whose result a caller can branch on.
        /// </summary>
        bool ShowYesNoMessageBox(string message);

        /// <summary>
        /// parameters is a C# params array, so callers may pass zero or more values after the text.
        /// With none, the method receives an empty array rather than null.
        /// </summary>
        string TranslateText(string text, params object[] parameters);

		/// <summary>
		/// One bool turns diagnostic logging both on and off. There is no separate disable method.
		/// </summary>
		void DiagnosticLoggingEnable(bool enable);

        /// <summary>
        /// Neither SuspendUI nor ResumeUI takes a token or returns a result, so the contract alone
        /// does not tie a ResumeUI call to a particular SuspendUI call.
        /// </summary>
        void SuspendUI();

        void ResumeUI();

        /// <summary>
        /// Follows the Try pattern. The bool says whether text could be read as a date, and the out
        /// value is a nullable DateTime, so callers should check the result before using value.
        /// </summary>
        bool DateParseable(string text, out DateTime? value);

		#region NewScreen

        #region Common

        /// <summary>
        /// Every New...Screen method has this shape. The first argument is the events object for
        /// that screen, and any further arguments are fixed at creation. Because the method returns
        /// void, no screen reference comes back.
        /// </summary>
        void NewSplashScreen(SplashEvents appLogicEventHandler);

        void NewLoginScreen(LoginEvents appLogicEventHandler);

        void NewMainMenuScreen(MainMenuEvents appLogicEventHandler);

		#endregion

		#region Goods Receipt PO

        /// <summary>
        /// This create flow has a header screen, a lines screen and three quantity screens, Normal,
        /// Batch and Serial, which share the same two trailing flags.
        /// </summary>
        void NewCreateGoodsReceiptPOScreen(CreateGoodsReceiptPOEvents appLogicEventHandler);

        void NewCreateGoodsReceiptPOLinesScreen(CreateGoodsReceiptPOLinesEvents appLogicEventHandler);

        /// <summary>
        /// hasTotalQuantity and isFreeGRPO are given only here. This interface offers no way to
        /// change them on a screen that already exists.
        /// </summary>
        void NewCreateGoodsReceiptPOQuantitiesNormalScreen(CreateGoodsReceiptPOQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity, bool isFreeGRPO);

        void NewCreateGoodsReceiptPOQuantitiesBatchScreen(CreateGoodsReceiptPOQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity, bool isFreeGRPO);

        void NewCreateGoodsReceiptPOQuantitiesSerialScreen(CreateGoodsReceiptPOQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity, bool isFreeGRPO);

        #endregion

        #region Goods Receipt

        void NewGoodsReceiptScreen(GoodsReceiptEvents appLogicEventHandler);

        void NewGoodsReceiptLinesScreen(GoodsReceiptLinesEvents appLogicEventHandler);

        #endregion

        #region Goods Receipt PO, Goods Return PO, Sales Return, Production Receipt
        /// <summary>
        /// isGoodsReturn goes to the header screen, the lines screen and all three quantity screens
        /// of this group. The post-selection screen and the AP reserve invoice lines screen take no
        /// flag.
        /// </summary>
        void NewGoodsReceiptPOScreen(GoodsReceiptPOEvents appLogicEventHandler, bool isGoodsReturn);

        void NewGoodsReceiptPOPostSelectionScreen(GoodsReceiptPOPostSelectionEvents appLogicEventHandler);

        void NewGoodsReceiptPOLinesScreen(GoodsReceiptPOLinesEvents appLogicEventHandler, bool isGoodsReturn);

        void NewGoodsReceiptPOAPReserveInvoiceLinesScreen(GoodsReceiptPOAPReserveInvoiceLinesEvents appLogicEventHandler);

        void NewGoodsReceiptPOQuantitiesNormalScreen(GoodsReceiptPOQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity, bool isGoodsReturn);

        void NewGoodsReceiptPOQuantitiesBatchScreen(GoodsReceiptPOQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity, bool isGoodsReturn);

        void NewGoodsReceiptPOQuantitiesSerialScreen(GoodsReceiptPOQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity, bool isGoodsReturn);
		
		#endregion

        #region Goods Issue

        void NewGoodsIssueScreen(GoodsIssueEvents appLogicEventHandler);

        void NewGoodsIssueLinesScreen(GoodsIssueLinesEvents appLogicEventHandler);

        /// <summary>
        /// The Goods Issue quantity screens take only hasTotalQuantity. The same single flag
        /// appears on the quantity screens of Sales Issue, Create Delivery, Issue For Production,
        /// Return Components, Receipt By Products, Transfer Stocks, SO Transfer and Credit Note.
        /// </summary>
        void NewGoodsIssueQuantitiesNormalScreen(GoodsIssueQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewGoodsIssueQuantitiesBatchScreen(GoodsIssueQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewGoodsIssueQuantitiesSerialScreen(GoodsIssueQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);

		#endregion

		#region Sales Issue

        void NewSalesIssueScreen(SalesIssueEvents appLogicEventHandler);

        void NewSalesIssueDetailsScreen(SalesIssueDetailsEvents appLogicEventHandler);

        void NewSalesIssueLinesScreen(SalesIssueLinesEvents appLogicEventHandler);

        void NewSalesIssueARReserveInvoiceLinesScreen(SalesIssueARReserveInvoiceLinesEvents appLogicEventHandler);

        void NewSalesIssueQuantitiesNormalScreen(SalesIssueQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewSalesIssueQuantitiesBatchScreen(SalesIssueQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewSalesIssueQuantitiesSerialScreen(SalesIssueQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);

		#endregion

        #region Create Sales Order With Batches

        void NewCreateSOWithBatchScreen(CreateSOWithBatchEvents appLogicEventHandler);

        void NewCreateSOLinesWithBatchScreen(CreateSOLinesWithBatchEvents appLogicEventHandler);

        #endregion

		#region Sales Return
        /// <summary>
        /// Every Sales Return method takes a SalesReturnType, so the header, the lines and each
        /// quantity screen are all built for one return type. The quantity screens add
        /// hasTotalQuantity after it.
        /// </summary>
        void NewSalesReturnScreen(SalesReturnEvents appLogicEventHandler, SalesReturnType salesReturnType);

        void NewSalesReturnLinesScreen(SalesReturnLinesEvents appLogicEventHandler, SalesReturnType salesReturnType);

        void NewSalesReturnQuantitiesNormalScreen(SalesReturnQuantitiesNormalEvents appLogicEventHandler, SalesReturnType salesReturnType, bool hasTotalQuantity);

        void NewSalesReturnQuantitiesBatchScreen(SalesReturnQuantitiesBatchEvents appLogicEventHandler, SalesReturnType salesReturnType, bool hasTotalQuantity);

        void NewSalesReturnQuantitiesSerialScreen(SalesReturnQuantitiesSerialEvents appLogicEventHandler, SalesReturnType salesReturnType, bool hasTotalQuantity);
		#endregion

		#region Create Delivery

        void NewCreateDeliveryScreen(CreateDeliveryEvents appLogicEventHandler);

        void NewCreateDeliveryLinesScreen(CreateDeliveryLinesEvents appLogicEventHandler);

        void NewCreateDeliveryQuantitiesNormalScreen(CreateDeliveryQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewCreateDeliveryQuantitiesBatchScreen(CreateDeliveryQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewCreateDeliveryQuantitiesSerialScreen(CreateDeliveryQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);

		#endregion

		#region Batch Delivery

        void NewBatchDeliveryScreen(BatchDeliveryEvents appLogicEventHandler);

        void NewBatchDeliveryLinesScreen(BatchDeliveryLinesEvents appLogicEventHandler);
		#endregion

		#region Picking

        void NewPickingScreen(PickingEvents appLogicEventHandler);

        void NewPickingLinesScreen(PickingLinesEvents appLogicEventHandler);

        /// <summary>
        /// Unlike most quantity screens, the three Pick screens take no hasTotalQuantity flag. Only
        /// their events type differs.
        /// </summary>
        void NewPickingLinesPickNormalScreen(PickingLinesPickNormalEvents appLogicEventHandler);

        void NewPickingLinesPickBatchScreen(PickingLinesPickBatchEvents appLogicEventHandler);

        void NewPickingLinesPickSerialScreen(PickingLinesPickSerialEvents appLogicEventHandler);

        void NewPickingTransferTargetSelectionScreen(PickingTransferTargetSelectionEvents appLogicEventHandler);

        #endregion

        #region Packing

        void NewPackingScreen(PackingEvents appLogicEventHandler);

        void NewPackingLinesScreen(PackingLinesEvents appLogicEventHandler);

        /// <summary>
        /// Packing has a single quantities screen, with no Normal, Batch or Serial variants and no
        /// flags.
        /// </summary>
        void NewPackingQuantitiesScreen(PackingQuantitiesEvents appLogicEventHandler);

        #endregion

		#region Issue For Production

        void NewIssueForProductionScreen(IssueForProductionEvents appLogicEventHandler);

        void NewIssueForProductionLinesScreen(IssueForProductionLinesEvents appLogicEventHandler);

        void NewIssueForProductionQuantitiesNormalScreen(IssueForProductionQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewIssueForProductionQuantitiesBatchScreen(IssueForProductionQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewIssueForProductionQuantitiesSerialScreen(IssueForProductionQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);
		#endregion

		#region Return Components

        void NewReturnComponentsScreen(ReturnComponentsEvents appLogicEventHandler);

        void NewReturnComponentsLinesScreen(ReturnComponentsLinesEvents appLogicEventHandler);

        void NewReturnComponentsQuantitiesNormalScreen(ReturnComponentsQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewReturnComponentsQuantitiesBatchScreen(ReturnComponentsQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewReturnComponentsQuantitiesSerialScreen(ReturnComponentsQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);
		#endregion

		#region Receipt From Production

        void NewReceiptFromProductionScreen(ReceiptFromProductionEvents appLogicEventHandler);

        /// <summary>
        /// This group has no lines screen. Its three quantity screens take no hasTotalQuantity
        /// flag, unlike those of Receipt By Products below.
        /// </summary>
        void NewReceiptFromProductionQuantitiesNormalScreen(ReceiptFromProductionQuantitiesNormalEvents appLogicEventHandler);

        void NewReceiptFromProductionQuantitiesBatchScreen(ReceiptFromProductionQuantitiesBatchEvents appLogicEventHandler);

        void NewReceiptFromProductionQuantitiesSerialScreen(ReceiptFromProductionQuantitiesSerialEvents appLogicEventHandler);
		#endregion

		#region Receipt By Products

        void NewReceiptByProductsScreen(ReceiptByProductsEvents appLogicEventHandler);

        void NewReceiptByProductsLinesScreen(ReceiptByProductsLinesEvents appLogicEventHandler);

        void NewReceiptByProductsQuantitiesNormalScreen(ReceiptByProductsQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewReceiptByProductsQuantitiesBatchScreen(ReceiptByProductsQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewReceiptByProductsQuantitiesSerialScreen(ReceiptByProductsQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);
		#endregion

		#region Transfer Stocks
        void NewTransferStocksScreen(TransferStocksEvents appLogicEventHandler);

        void NewTransferStocksMassScreen(TransferStocksMassEvents appLogicEventHandler);

        void NewBatchTransferScreen(BatchTransferEvents appLogicEventHandler);

        void NewBatchTransferDetailsScreen(BatchTransferDetailsEvents appLogicEventHandler);

        void NewSOBatchTransferDetailsScreen(SOBatchTransferDetailsEvents appLogicEventHandler);

        /// <summary>
        /// hasTotalQuantity here matches the HasTotalQuantity property that
        /// ITransferStocksQuantitiesBaseScreen declares for the quantity screens of this group.
        /// </summary>
        void NewTransferStocksQuantitiesNormalScreen(TransferStocksQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewTransferStocksQuantitiesBatchScreen(TransferStocksQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewTransferStocksQuantitiesSerialScreen(TransferStocksQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);
        #endregion

        #region Transfer Stock Request
        void NewTransferStockRequestScreen(TransferStockRequestEvents appLogicEventHandler);

        void NewTransferStockRequestLineScreen(TransferStockRequestLineEvents appLogicEventHandler);
        #endregion

        #region SO Transfer
        /// <summary>
        /// isBatchTransfer is set only on the header screen. Batch and non-batch line screens are
        /// separate methods: NewSOTransferLinesScreen and NewSOBatchTransferLinesScreen.
        /// </summary>
        void NewSOTransferScreen(SOTransferEvents appLogicEventHandler, bool isBatchTransfer);

        void NewSOTransferLinesScreen(SOTransferLinesEvents appLogicEventHandler);

        void NewSOBatchTransferLinesScreen(SOBatchTransferLinesEvents appLogicEventHandler);

        void NewSOTransferQuantitiesNormalScreen(SOTransferQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewSOTransferQuantitiesBatchScreen(SOTransferQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewSOTransferQuantitiesSerialScreen(SOTransferQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);
        #endregion

        #region Query Stocks

        void NewQueryStocksScreen(QueryStocksEvents appLogicEventHandler);

        /// <summary>
        /// Takes the batch number to show plus a selectionEnabled flag. The serial variant below
        /// takes a serial number but no such flag.
        /// </summary>
        void NewQueryStocksBatchScreen(QueryBatchStocksEvents appLogicEventHandler, string batchNumber, bool selectionEnabled);

        void NewQueryStocksSerialScreen(QuerySerialStocksEvents appLogicEventHandler, string serialNumber);

        /// <summary>
        /// Uses QueryStocksEvents, the same events type as NewQueryStocksScreen. It takes
        /// warehouse, bin location, item code and batch together with two independent flags, one
        /// for selection in general and one for batch selection.
        /// </summary>
        void NewStockInfoScreen(QueryStocksEvents appLogicEventHandler, string warehouse, string binLocation, string itemCode, string batch, bool selectionEnabled, bool batchSelectionEnabled);
        #endregion

        #region Field Selection Screens

        void NewBusinessPartnerSelectionScreen(BusinessPartnerSelectionEvents appLogicEventHandler, bool isSupplier);

        /// <summary>
        /// NewItemSelectionScreen is overloaded. This overload takes an isDocFilter flag and the
        /// next takes a List of Item. The compiler picks the overload from the type of the second
        /// argument.
        /// </summary>
        void NewItemSelectionScreen(ItemSelectionEvents appLogicEventHandler, bool isDocFilter);

        void NewItemSelectionScreen(ItemSelectionEvents appLogicEventHandler, List<Item> items);

        void NewUoMSelectionScreen(UoMSelectionEvents appLogicEventHandler);

        void NewGenericSelectionScreen(GenericSelectionEvents appLogicEventHandler);

        void NewBusinessPlaceSelectionScreen(BusinessPlaceSelectionEvents appLogicEventHandler);

        void NewPrinterSelectionScreen(PrinterSelectionEvents appLogicEventHandler);

        #endregion

		#region Inventory Counting
        void NewInventoryCountingScreen(InventoryCountingEvents appLogicEventHandler);

        void NewQuickInventoryCountingScreen(QuickInventoryCountingEvents appLogicEventHandler);

        void NewInventoryCountingLocationScreen(InventoryCountingLocationEvents appLogicEventHandler);

        void NewQuickInventoryCountingLocationScreen(QuickInventoryCountingLocationEvents appLogicEventHandler);

        /// <summary>
        /// The normal and quick counting quantity screens both receive warehouseCode and binCode as
        /// strings at creation. The location screens above take only their events object.
        /// </summary>
        void NewInventoryCountingQuantitiesScreen(InventoryCountingQuantitiesEvents appLogicEventHandler, string warehouseCode, string binCode);

        void NewQuickInventoryCountingQuantitiesScreen(QuickInventoryCountingQuantitiesEvents appLogicEventHandler, string warehouseCode, string binCode);
		#endregion

		#region Print Location Labels
        void NewPrintLocationLabelsScreen(PrintLocationLabelsEvents appLogicEventHandler);
		#endregion

		#region Print Labels
        /// <summary>
        /// The three label screens share one PrintLabelsEvents type. The batch and serial variants
        /// insert a batch number or serial number between itemName and quantity. All three take
        /// quantity as a decimal with a uom string.
        /// </summary>
        void NewPrintLabelsNormalScreen(PrintLabelsEvents appLogicEventHandler, string itemCode, string itemName, decimal quantity, string uom);

        void NewPrintLabelsBatchScreen(PrintLabelsEvents appLogicEventHandler, string itemCode, string itemName, string batchNumber, decimal quantity, string uom);

        void NewPrintLabelsSerialScreen(PrintLabelsEvents appLogicEventHandler, string itemCode, string itemName, string serialNumber, decimal quantity, string uom);
		#endregion

		#region Warehouse Selection
        /// <summary>
        /// The two flags have the same names as the IsTargetWarehouse and OnlyNonBinManaged
        /// properties on IWarehouseSelectionScreen.
        /// </summary>
        void NewWarehouseSelectionScreen(WarehouseSelectionEvents appLogicEventHandler, bool isTargetWarehouse, bool onlyNonBinManaged);
		#endregion

		#region Credit Note
        void NewCreditNoteScreen(CreditNoteEvents appLogicEventHandler);

        /// <summary>
        /// This is the only creation method that takes MobileTransactionParameters, which it
        /// receives alongside the events object.
        /// </summary>
        void NewFolioNumberingScreen(FolioNumberingEvents appLogicEventHandler, MobileTransactionParameters transactionParameters);

        void NewCreditNoteLinesScreen(CreditNoteLinesEvents appLogicEventHandler);

        void NewCreditNoteQuantitiesNormalScreen(CreditNoteQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewCreditNoteQuantitiesSerialScreen(CreditNoteQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity);

        void NewCreditNoteQuantitiesBatchScreen(CreditNoteQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity);
		#endregion

		#region Lock BinLocation
        void NewLockBinLocationScreen(LockBinLocationEvents appLogicEventHandler);
		#endregion

		#region Bin Locations Attributes
        void NewBinAttributesScreen(BinAttributesEvents appLogicEventHandler);
		#endregion

		#region Survey
        void NewSurveyScreen(SurveyEvents appLogicEventHandler);
		#endregion

		#region News
        void NewNewsScreen(NewsEvents appLogicEventHandler);
		#endregion
		#endregion
	}
}
