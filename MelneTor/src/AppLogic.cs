using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Reflection;
using AppLogicBaseCustomization;
using BLServicesBaseInterfaces;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSClient;
using BXMobileLMSConfigService;
using BXMobileLMSData;
using VelmeDor;
using BxServiceClientLib;
using BxServiceCommon.Data;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor
{
    /// <summary>
    /// Implements the three service interfaces on the instance, and Connect passes that instance to
    /// CustomizationManager, so customization code reaches ExecuteUserQuery,
    /// GetCustomizationDataFromServer and UserPrinting through it. Nearly everything else is static
    /// and shared by the whole process, so a second instance created later takes over
    /// ScreenFactory, AccessToken and FeedbackData for every caller.
    /// </summary>
    public class AppLogic : ICustomServiceFunctions, ICustomServicePrinting, IBLServerNotification
    {
        #region Global Definitions

        /// <summary>
        /// Read only when Connect constructs the CustomizationManager, so it must be set before
        /// StartUp to have any effect on that run.
        /// </summary>
        public static bool CustomizationDebugMode = false;
        /// <summary>
        /// Read only inside Connect, so a change made after StartUp takes effect only on the next
        /// Connect.
        /// </summary>
        public static bool DemoMode = false; // when true: does not call validate the client version and does not call customization data from BXServer
        /// <summary>
        /// DeviceID, ProcessID and ProcessUser are public static strings that start as null; in
        /// this class they are only written, through SetDeviceID, SetprocessID and SetProcessUser.
        /// </summary>
        public static string DeviceID = null;
        public static string ProcessID = null;
        public static string ProcessUser = null;
        /// <summary>
        /// Default request timeout in seconds, used when the configured timeout is missing or not
        /// numeric.
        /// </summary>
        public static int TimeoutInSecs = 15;
        /// <summary>
        /// Passed as the program identifier argument to the CustomizationManager constructor in
        /// Connect; changing it changes which value the manager receives on the next Connect.
        /// </summary>
        public static string MOBILEPROGRAMID = "BXMobileWH9";
        /// <summary>
        /// Written by EnableDiagnosticLogging together with LMSClient.DiagnosticLoggingEnabled, so
        /// the two flags hold the same value after each call to it.
        /// </summary>
        public static bool DiagnosticLoggingEnabled = false;

        /// <summary>
        /// Both prefixes are const, so code in other assemblies that uses them copies the value
        /// when it is compiled; a change here reaches those callers only after they are rebuilt.
        /// </summary>
        public const string DEFAULT_SOUND_PREFIX = "<";
        public const string NO_SOUND_PREFIX = "[";

        /// <summary>
        /// An instance field that LogoutTimerReset hands to the Timer constructor. Because the
        /// timer is created only once and then reused with Change, assigning a different callback
        /// later has no effect until LogoutTimerDispose has cleared the timer and a new one is
        /// created.
        /// </summary>
        public System.Threading.TimerCallback LogoutTimerCallback;

        /// <summary>
        /// Field order and 16-bit widths must match the native SYSTEMTIME layout passed to
        /// SetLocalTime: Year, Month, DayOfWeek, Day, Hour, Minute, Second, Milliseconds.
        /// Reordering or widening a field would shift every later value.
        /// </summary>
        private struct SYSTEMTIME
        {
            /// <summary>
            /// A short holds up to 32767, which covers every year a DateTime can hold (at most
            /// 9999), so the cast in SetSystemTime does not lose data.
            /// </summary>
            public short Year;
            public short Month;
            public short DayOfWeek;
            public short Day;
            public short Hour;
            public short Minute;
            public short Second;
            /// <summary>
            /// Holds 0 to 999, taken from DateTime.Millisecond.
            /// </summary>
            public short MilliSeconds;
        }

        /// <summary>
        /// SetLastError = true makes the runtime keep the native error code, which
        /// Marshal.GetLastWin32Error can read after a false result. The struct is passed by
        /// reference, as the native function expects a pointer to it.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "SetLocalTime", SetLastError = true)]
        extern private static bool SetLocalTime(ref SYSTEMTIME lpSystemTime);

        #endregion

        #region Static Appliction Data

        /// <summary>
        /// Set only by StartUp.
        /// </summary>
        public static AppLogic Me { get; private set; }

        /// <summary>
        /// Private and static: the constructor fills it and Connect copies it into
        /// BLServerCfg.AccessToken. SetServerConfig does not copy it, so a configuration built
        /// there carries no token.
        /// </summary>
        private static string AccessToken { get; set; }

        
        /// <summary>
        /// Set by the constructor and public, so outside code can also replace it. Most helpers
        /// below dereference it without a null check; only SuspendUI and ResumeUI test for null.
        /// </summary>
        public static IScreenFactory ScreenFactory { get; set; }

        /// <summary>
        /// Each events property below holds the events object of the most recently opened screen of
        /// that kind. The matching New...Screen method replaces it, so the previous object is no
        /// longer referenced from here once the new screen is opened.
        /// </summary>
        private static SplashEvents SplashEvents { get; set; }

        private static LoginEvents LoginEvents { get; set; }

        private static MainMenuEvents MainMenuEvents { get; set; }

        private static BusinessPartnerSelectionEvents BusinessPartnerSelectionEvents { get; set; }

	    private static ItemSelectionEvents ItemSelectionEvents { get; set; }
        
        private static BusinessPlaceSelectionEvents BusinessPlaceSelectionEvents { get; set; }

        private static PrinterSelectionEvents PrinterSelectionEvents { get; set; }

        private static UoMSelectionEvents UoMSelectionEvents { get; set; }

        /// <summary>
        /// Built from the selectable values of the focused control in NewGenericSelectionScreen,
        /// unlike the other events, which are created without arguments.
        /// </summary>
        private static GenericSelectionEvents GenericSelectionEvents { get; set; }

        private static WarehouseSelectionEvents WarehouseSelectionEvents { get; set; }

        private static LockBinLocationEvents LockBinLocationEvents { get; set; }

        private static BinAttributesEvents BinAttributesEvents { get; set; }

        private static PrintLabelsEvents PrintLabelsEvents { get; set; }

        private static PrintLocationLabelsEvents PrintLocationLabelsEvents { get; set; }

        /// <summary>
        /// Shared by two openers: NewQueryStocksScreen and NewStockInfoScreen both store their
        /// events object here, so opening one replaces the other's.
        /// </summary>
        private static QueryStocksEvents QueryStockEvents { get; set; }

        private static QueryBatchStocksEvents QueryBatchStocksEvents { get; set; }

        private static QuerySerialStocksEvents QuerySerialStocksEvents { get; set; }

        private static SurveyEvents SurveyEvents { get; set; }

        private static NewsEvents NewsEvents { get; set; }
		#endregion

		#region Goods Receipt PO Fields

        /// <summary>
        /// The goods receipt PO events below are created with no arguments, except the three
        /// CreateGoodsReceiptPOQuantities events, which take the free-GRPO flag, and
        /// GoodsReceiptPOEvents, which takes the goods return flag.
        /// </summary>
        private static CreateGoodsReceiptPOEvents CreateGoodsReceiptPOEvents { get; set; }

        private static CreateGoodsReceiptPOLinesEvents CreateGoodsReceiptPOLinesEvents { get; set; }

        private static CreateGoodsReceiptPOQuantitiesNormalEvents CreateGoodsReceiptPOQuantitiesNormalEvents { get; set; }

        private static CreateGoodsReceiptPOQuantitiesBatchEvents CreateGoodsReceiptPOQuantitiesBatchEvents { get; set; }

        private static CreateGoodsReceiptPOQuantitiesSerialEvents CreateGoodsReceiptPOQuantitiesSerialEvents { get; set; }

        private static GoodsReceiptEvents GoodsReceiptEvents { get; set; }

        private static GoodsReceiptLinesEvents GoodsReceiptLinesEvents { get; set; }

        private static GoodsIssueEvents GoodsIssueEvents { get; set; }

        private static GoodsIssueLinesEvents GoodsIssueLinesEvents { get; set; }

        private static GoodsIssueQuantitiesNormalEvents GoodsIssueQuantitiesNormalEvents { get; set; }

        private static GoodsIssueQuantitiesBatchEvents GoodsIssueQuantitiesBatchEvents { get; set; }

        private static GoodsIssueQuantitiesSerialEvents GoodsIssueQuantitiesSerialEvents { get; set; }

        /// <summary>
        /// Constructed with the isGoodsReturn flag in NewGoodsReceiptPOScreen, the same flag that
        /// is passed to that screen.
        /// </summary>
        private static GoodsReceiptPOEvents GoodsReceiptPOEvents { get; set; }

        private static GoodsReceiptPOPostSelectionEvents GoodsReceiptPOPostSelectionEvents { get; set; }

        private static GoodsReceiptPOLinesEvents GoodsReceiptPOLinesEvents { get; set; }

        private static GoodsReceiptPOAPReserveInvoiceLinesEvents GoodsReceiptPOAPReserveInvoiceLinesEvents { get; set; }

        private static GoodsReceiptPOQuantitiesNormalEvents GoodsReceiptPOQuantitiesNormalEvents { get; set; }

        private static GoodsReceiptPOQuantitiesSerialEvents GoodsReceiptPOQuantitiesSerialEvents { get; set; }

        private static GoodsReceiptPOQuantitiesBatchEvents GoodsReceiptPOQuantitiesBatchEvents { get; set; }

        #endregion

		#region Sales Issue Fields

        private static SalesIssueEvents SalesIssueEvents { get; set; }

        private static SalesIssueDetailsEvents SalesIssueDetailsEvents { get; set; }

        private static SalesIssueLinesEvents SalesIssueLinesEvents { get; set; }

        private static SalesIssueARReserveInvoiceLinesEvents SalesIssueARReserveInvoiceLinesEvents { get; set; }

        private static SalesIssueQuantitiesNormalEvents SalesIssueQuantitiesNormalEvents { get; set; }

        private static SalesIssueQuantitiesSerialEvents SalesIssueQuantitiesSerialEvents { get; set; }

        private static SalesIssueQuantitiesBatchEvents SalesIssueQuantitiesBatchEvents { get; set; }

        private static CreateSOWithBatchEvents CreateSOWithBatchEvents { get; set; }

        private static CreateSOLinesWithBatchEvents CreateSOLinesWithBatchEvents { get; set; }

		#endregion

		#region Sales Return / Credit Note Fields

        /// <summary>
        /// The five sales return events are constructed with a SalesReturnType, and the same value
        /// is passed to their screens.
        /// </summary>
        private static SalesReturnEvents SalesReturnEvents { get; set; }

        private static SalesReturnLinesEvents SalesReturnLinesEvents { get; set; }

        private static SalesReturnQuantitiesNormalEvents SalesReturnQuantitiesNormalEvents { get; set; }

        private static SalesReturnQuantitiesBatchEvents SalesReturnQuantitiesBatchEvents { get; set; }

        private static SalesReturnQuantitiesSerialEvents SalesReturnQuantitiesSerialEvents { get; set; }

        private static CreditNoteEvents CreditNoteEvents { get; set; }

        private static CreditNoteLinesEvents CreditNoteLinesEvents { get; set; }

        private static CreditNoteQuantitiesNormalEvents CreditNoteQuantitiesNormalEvents { get; set; }

        private static CreditNoteQuantitiesSerialEvents CreditNoteQuantitiesSerialEvents { get; set; }

        private static CreditNoteQuantitiesBatchEvents CreditNoteQuantitiesBatchEvents { get; set; }

        private static FolioNumberingEvents FolioNumberingEvents { get; set; }

        #endregion

		#region Picking Fields

        private static PickingEvents PickingEvents { get; set; }

        private static PickingLinesEvents PickingLinesEvents { get; set; }

        private static PickingLinesPickNormalEvents PickingLinesPickNormalEvents { get; set; }

        private static PickingLinesPickBatchEvents PickingLinesPickBatchEvents { get; set; }

        private static PickingLinesPickSerialEvents PickingLinesPickSerialEvents { get; set; }

        /// <summary>
        /// Constructed with the pick entry list and user field dictionary given to
        /// NewPickingTransferTargetSelectionScreen.
        /// </summary>
        private static PickingTransferTargetSelectionEvents PickingTransferTargetSelectionEvents { get; set; }

        #endregion

		#region Packing Fields

        private static PackingEvents PackingEvents { get; set; }

        private static PackingLinesEvents PackingLinesEvents { get; set; }

        /// <summary>
        /// Constructed with a package number and the items in that package; the screen itself
        /// receives only this events object.
        /// </summary>
        private static PackingQuantitiesEvents PackingQuantitiesEvents { get; set; }

        #endregion

        #region Stock Transfer Fields

        private static TransferStocksEvents TransferStocksEvents { get; set; }

        private static TransferStocksMassEvents TransferStocksMassEvents { get; set; }

        private static BatchTransferEvents BatchTransferEvents { get; set; }

        private static BatchTransferDetailsEvents BatchTransferDetailsEvents { get; set; }

        private static SOBatchTransferDetailsEvents SOBatchTransferDetailsEvents { get; set; }

        private static TransferStocksQuantitiesNormalEvents TransferStocksQuantitiesNormalEvents { get; set; }

        private static TransferStocksQuantitiesBatchEvents TransferStocksQuantitiesBatchEvents { get; set; }

        private static TransferStocksQuantitiesSerialEvents TransferStocksQuantitiesSerialEvents { get; set; }

        /// <summary>
        /// Shared by the standard transfer request, the incoming recommendation and the
        /// replenishment recommendation openers; the TransferType set on it is what tells them
        /// apart.
        /// </summary>
        private static TransferStockRequestEvents TransferStockRequestEvents { get; set; }

        private static TransferStockRequestLineEvents TransferStockRequestLineEvents { get; set; }

        /// <summary>
        /// Used for both the plain and the batch SO transfer screens, which differ only in the
        /// Boolean passed to the screen factory.
        /// </summary>
        private static SOTransferEvents SOTransferEvents { get; set; }

        private static SOTransferLinesEvents SOTransferLinesEvents { get; set; }

        private static SOBatchTransferLinesEvents SOBatchTransferLinesEvents { get; set; }

        private static SOTransferQuantitiesNormalEvents SOTransferQuantitiesNormalEvents { get; set; }

        private static SOTransferQuantitiesBatchEvents SOTransferQuantitiesBatchEvents { get; set; }

        private static SOTransferQuantitiesSerialEvents SOTransferQuantitiesSerialEvents { get; set; }

        #endregion

        #region Inventory Counting Fields

        private static InventoryCountingEvents InventoryCountingEvents { get; set; }

        private static InventoryCountingLocationEvents InventoryCountingLocationEvents { get; set; }

        private static InventoryCountingQuantitiesEvents InventoryCountingQuantitiesEvents { get; set; }

        #endregion

        #region Quick Inventory Counting Fields

        private static QuickInventoryCountingEvents QuickInventoryCountingEvents { get; set; }

        private static QuickInventoryCountingLocationEvents QuickInventoryCountingLocationEvents { get; set; }

        private static QuickInventoryCountingQuantitiesEvents QuickInventoryCountingQuantitiesEvents { get; set; }

        #endregion

        #region Deliveries Fields

        private static CreateDeliveryEvents CreateDeliveryEvents { get; set; }

        private static CreateDeliveryLinesEvents CreateDeliveryLinesEvents { get; set; }

        private static CreateDeliveryQuantitiesNormalEvents CreateDeliveryQuantitiesNormalEvents { get; set; }

        private static CreateDeliveryQuantitiesBatchEvents CreateDeliveryQuantitiesBatchEvents { get; set; }

        private static CreateDeliveryQuantitiesSerialEvents CreateDeliveryQuantitiesSerialEvents { get; set; }

        private static BatchDeliveryEvents BatchDeliveryEvents { get; set; }

        private static BatchDeliveryLinesEvents BatchDeliveryLinesEvents { get; set; }

        #endregion

        #region Production Issue Fields

        private static IssueForProductionEvents IssueForProductionEvents { get; set; }

        private static IssueForProductionLinesEvents IssueForProductionLinesEvents { get; set; }

        private static IssueForProductionQuantitiesNormalEvents IssueForProductionQuantitiesNormalEvents { get; set; }

        private static IssueForProductionQuantitiesBatchEvents IssueForProductionQuantitiesBatchEvents { get; set; }

        private static IssueForProductionQuantitiesSerialEvents IssueForProductionQuantitiesSerialEvents { get; set; }

        #endregion

        #region Return Components Fields

        private static ReturnComponentsEvents ReturnComponentsEvents { get; set; }

        private static ReturnComponentsLinesEvents ReturnComponentsLinesEvents { get; set; }

        private static ReturnComponentsQuantitiesNormalEvents ReturnComponentsQuantitiesNormalEvents { get; set; }

        private static ReturnComponentsQuantitiesBatchEvents ReturnComponentsQuantitiesBatchEvents { get; set; }

        private static ReturnComponentsQuantitiesSerialEvents ReturnComponentsQuantitiesSerialEvents { get; set; }

        #endregion

		#region Production Receipt Fields

        private static ReceiptFromProductionEvents ReceiptFromProductionEvents { get; set; }

        private static ReceiptFromProductionQuantitiesNormalEvents ReceiptFromProductionQuantitiesNormalEvents { get; set; }

        private static ReceiptFromProductionQuantitiesBatchEvents ReceiptFromProductionQuantitiesBatchEvents { get; set; }

        private static ReceiptFromProductionQuantitiesSerialEvents ReceiptFromProductionQuantitiesSerialEvents { get; set; }

        #endregion

		#region Receipt by-products Fields

        private static ReceiptByProductsEvents ReceiptByProductsEvents { get; set; }

        private static ReceiptByProductsLinesEvents ReceiptByProductsLinesEvents { get; set; }

        private static ReceiptByProductsQuantitiesNormalEvents ReceiptByProductsQuantitiesNormalEvents { get; set; }

        private static ReceiptByProductsQuantitiesBatchEvents ReceiptByProductsQuantitiesBatchEvents { get; set; }

        private static ReceiptByProductsQuantitiesSerialEvents ReceiptByProductsQuantitiesSerialEvents { get; set; }

        #endregion

        #region Plugins

        /// <summary>
        /// Built only by Connect from BLServerCfg and passed to every service call in this class.
        /// SetServerConfig and GetConfiguration change BLServerCfg afterwards but do not rebuild
        /// this context.
        /// </summary>
        public static BLRequestContext BLRequestCtx { get; private set; }

        /// <summary>
        /// Loaded by GetConfiguration. Its Language is replaced from the local configuration, its
        /// KillTimeout is added into the request timeout and its four version parts form
        /// ServerVersion. Connect passes it to the screen factory and to SplashEvents.
        /// </summary>
        public static AdminInfo AdminInfo { get; private set; }

        /// <summary>
        /// Set by GetClientAndServerVersions from the executing assembly; ClientVersionStr returns
        /// null until then.
        /// </summary>
        private static Version ClientVersion { get; set; }
        /// <summary>
        /// Replaced with an empty ClientFeedbackData by each constructor, so any feedback gathered
        /// under an earlier instance is dropped when StartUp runs again.
        /// </summary>
        public static ClientFeedbackData FeedbackData { get; set; }
        
        public static string ClientVersionStr
        {
            get
            {
                // Stays null until GetClientAndServerVersions has run.
                if (ClientVersion == null)
                {
                    return null;
                }
                // Builds a fixed-width version text. For example, Major 9, Minor 3, Build 5,
                // Revision 17 gives "9.03.05.0017". Minor and Build are padded to two digits and
                // Revision to four, and Major is not padded.
                return ClientVersion.Major + "." + ClientVersion.Minor.ToString("D2") + "." + ClientVersion.Build.ToString("D2") + "." + ClientVersion.Revision.ToString("D4");
            }
        }

        /// <summary>
        /// Built only from AdminInfo in GetClientAndServerVersions, and keeps its old value when
        /// AdminInfo is null.
        /// </summary>
        private static Version ServerVersion { get; set; }

        public static string ServerVersionStr
        {
            get
            {
                // Stays null until GetClientAndServerVersions has run with AdminInfo loaded.
                if (ServerVersion == null)
                {
                    return null;
                }
                // Uses the same format as ClientVersionStr, so the two strings can be compared by
                // eye in the incompatibility message.
                return ServerVersion.Major + "." + ServerVersion.Minor.ToString("D2") + "." + ServerVersion.Build.ToString("D2") + "." + ServerVersion.Revision.ToString("D4");
            }
        }

        /// <summary>
        /// Private set, loaded by GetConfiguration. SetSystemTime, LogoutTimerReset,
        /// LogoutTimerExpired and Connect read it, so those calls depend on GetConfiguration having
        /// succeeded.
        /// </summary>
        public static Configuration Configuration { get; private set; }

        /// <summary>
        /// Replaced with an empty dictionary at the start of every Connect.
        /// </summary>
        public static Dictionary<string, object> ProtectedFields { get; set; }

        /// <summary>
        /// Cleared by LogoutTimerExpired on idle timeout. RemoveFeedbackMenusFromFavourites and
        /// MarkSurveyCompletedForEmployee read EmployeeID from it through Me, so they need a
        /// logged-in employee.
        /// </summary>
        [CustomExposedProperty("Employee")]
        public Employee Employee { get; set; }

        [CustomExposedProperty("PreviousScreen")]
        /// <summary>
        /// Returns name of the previous screen. Name should exists.
        /// Returns empty string if there was no previous screen or it closed.
        /// </summary>
        public string PreviousScreen
        {
            get
            {
                // Delegates to the screen factory; per the summary, it is empty when there was no
                // previous screen.
                return ScreenFactory.PreviousScreen;
            }
        }
        [CustomExposedProperty("LastKeyPressed")]
        /// <summary>
        /// Returns ascii code of the last key pressed
        /// </summary>
        public int LastKeyPressed
        {
            get
            {
                // Delegates to the screen factory.
                return ScreenFactory.LastKeyPressed;
            }
        }
        /// <summary>
        /// Public and replaced as a whole by SetServerConfig and by Connect. GetConfiguration later
        /// overwrites only its Timeout, and that change reaches requests only as far as the context
        /// built from it in Connect uses the same object.
        /// </summary>
        public static BLServerConfiguration BLServerCfg { get; set; }

        /// <summary>
        /// SelectedUoMGroupDetails is one of the static values cleared by Reset; the override
        /// values next to it default to null and 0 and are not cleared there.
        /// </summary>
        internal static UoMGroupDetails SelectedUoMGroupDetails { get; set; }
        internal static bool IsDistNumberFilterFilled { get; set; }
        internal static string OverrideUoMCode { get; set; }
        internal static decimal OverrideQuantity { get; set; }

        /// <summary>
        /// Selection state from here on is mostly internal static, shared by all screens and kept
        /// until it is overwritten or cleared by Reset.
        /// </summary>
        internal static BinLocationStock SelectedBinLocationStock { get; set; }

        /// <summary>
        /// Must be set before the GoodsReceiptPO lines and quantities screens open, because those
        /// openers read its IsGoodsReturnRequest; with null the opener shows the exception instead
        /// of the screen.
        /// </summary>
        internal static PurchaseDocumentBase SelectedPurchaseDocument { get; set; }
        internal static List<PurchaseDocumentBase> PostablePurchaseDocuments { get; set; }
        
        /// <summary>
        /// Every property marked CustomExposedProperty in this class is an instance property,
        /// unlike the internal static selections, so it is read and written through Me. The
        /// attribute carries a name and, here, a list of four screen names.
        /// </summary>
        [CustomExposedProperty("SelectedPurchaseOrderLine", new string[] { "GoodsReceiptPOLinesScreen", "GoodsReceiptPOQuantitiesBatchScreen", "GoodsReceiptPOQuantitiesNormalScreen", "GoodsReceiptPOQuantitiesSerialScreen" })]
        public PurchaseOrderLine SelectedPurchaseOrderLine { get; set; }
        
        [CustomExposedProperty("SelectedAPReserveInvoiceLine", new string[] { "GoodsReceiptPOLinesScreen", "GoodsReceiptPOQuantitiesBatchScreen", "GoodsReceiptPOQuantitiesNormalScreen", "GoodsReceiptPOQuantitiesSerialScreen" })]
        public APReserveInvoiceLine SelectedAPReserveInvoiceLine { get; set; }

        [CustomExposedProperty("SelectedSalesDocument", new string[] { "SalesIssueDetailsScreen" })]
        public SalesDocumentBase SelectedSalesDocument { get; set; }
        
        [CustomExposedProperty("SelectedSalesOrderLine", new string[] { "SalesIssueQuantitiesBatchScreen", "SalesIssueQuantitiesSerialScreen", "SalesIssueQuantitiesNormalScreen" })]
        public SalesOrderLine SelectedSalesOrderLine { get; set; }
        
        [CustomExposedProperty("SelectedARReserveInvoiceLine", new string[] { "SalesIssueQuantitiesBatchScreen", "SalesIssueQuantitiesSerialScreen", "SalesIssueQuantitiesNormalScreen" })]
        public ARReserveInvoiceLine SelectedARReserveInvoiceLine { get; set; }

        /// <summary>
        /// Read by LogoutTimerExpired to decide whether to hand a pick list back to the server, and
        /// cleared by Reset.
        /// </summary>
        internal static PickList SelectedPickList { get; set; }
        internal static BinLocation PickListSelectedBinlocation { get; set; }

        [CustomExposedProperty("SelectedPickListLine", new string[] { "PickingLinesPickNormalScreen", "PickingLinesPickSerialScreen", "PickingLinesPickBatchScreen", "PickingLinesScreen" })]
        public PickListLine SelectedPickListLine { get; set; }

        [CustomExposedProperty("SelectedPickListLine", new string[] { "PickingLinesPickNormalScreen", "PickingLinesPickSerialScreen", "PickingLinesPickBatchScreen", "PickingLinesScreen" })]
        public SelectedPickListLineActualData SelectedPickListLineActualData { get; set; }

        /// <summary>
        /// An instance property without the exposure attribute; Reset clears it through Me.
        /// </summary>
        public PickListLineSerBatBin SelectedPickListLineSBB { get; set; }

        [CustomExposedProperty("SelectedDelivery", new string[] { "PackingLinesScreen" })]
        public Delivery SelectedDelivery { get; set; }

        /// <summary>
        /// Public static, not an instance property, so it is shared by every caller without going
        /// through Me.
        /// </summary>
        public static DeliveryLine SelectedDeliveryLine { get; set; }

        public static BatchDeliveryLine SelectedBatchDeliveryLine { get; set; }

        public SalesOrder SelectedSalesOrder { get; set; }

        public string SelectedSalesIssueHeadCode { get; set; }

        internal static ARInvoice SelectedInvoice { get; set; }
        internal static ARInvoiceLine SelectedInvoiceLine { get; set; }

        public DeliveryPackage SelectedDeliveryPackage { get; set; }

        /// <summary>
        /// The last package identifier as text; null until set.
        /// </summary>
        internal static string LastPackageId { get; set; }

        /// <summary>
        /// The Current...TransactionHeadCode strings are static and start as null; nothing in this
        /// class resets them, Reset included.
        /// </summary>
        internal static string CurrentCreateDeliveryTransactionHeadCode { get; set; }

        internal static string CurrentCreateSOTransactionHeadCode { get; set; }

        internal static string CurrentCreateGoodsReceiptPOTransactionHeadCode { get; set; }
        internal static string CurrentCreateGoodsReceiptTransactionHeadCode { get; set; }
        internal static string CurrentCreateGoodsIssueTransactionHeadCode { get; set; }

        internal static GoodsReceiptPO SelectedGoodsReceiptPO { get; set; }
        internal static GoodsReceiptPOLine SelectedGoodsReceiptPOLine { get; set; }
        
        internal static GoodsIssue SelectedGoodsIssue { get; set; }
        internal static GoodsIssueLine SelectedGoodsIssueLine { get; set; }

        [CustomExposedProperty("SelectedBinLocationStockForTransfer", new string[] { "TransferStocksQuantitiesBatchScreen", "TransferStocksQuantitiesNormalScreen", "TransferStocksQuantitiesSerialScreen" })]
        public BinLocationStock SelectedBinLocationStockForTransfer { get; set; }

        [CustomExposedProperty("SelectedStockTransferRequest", new string[] { "TransferStockRequestsQuantitiesBatchScreen", "TransferStockRequestsQuantitiesNormalScreen", "TransferStockRequestsQuantitiesSerialScreen" })]
        public StockTransfer SelectedStockTransferRequest { get; set; }

        [CustomExposedProperty("SelectedStockTransferRequestLine", new string[] { "TransferStockRequestsQuantitiesBatchScreen", "TransferStockRequestsQuantitiesNormalScreen", "TransferStockRequestsQuantitiesSerialScreen" })]
        public StockTransferLine SelectedStockTransferRequestLine { get; set; }

        internal static StockTransfer SelectedRecommendationDraft { get; set; }
        internal static StockTransferLine SelectedRecommendationDraftLine { get; set; }
        
        /// <summary>
        /// ItemDocFilter and SelectedItem are separate static values, so a document filter item and
        /// the selected item can differ at the same time.
        /// </summary>
        internal static Item ItemDocFilter { get; set; }
        internal static Item SelectedItem { get; set; }
        internal static GenericKeyValueData GenericSelectedItem { get; set; }
        /// <summary>
        /// Written by NewGenericSelectionScreen with the focused control's name before the generic
        /// selection screen opens.
        /// </summary>
        internal static string GenericSelectedItemControlName { get; set; }
        internal static Item SelectedItemForUoM { get; set; }
        internal static BusinessPlace SelectedBusinessPlace { get; set; }
        /// <summary>
        /// Exposed to customization and cleared by Reset through Me.
        /// </summary>
        [CustomExposedProperty("SelectedPrinter")]
        public Printer SelectedPrinter { get; set; }
        internal static InventoryCounting SelectedInventoryCountingDocument { get; set; }

        [CustomExposedProperty("SelectedProductionOrder", new string[] { "ReceiptFromProductionScreen", "ReceiptFromProductionQuantitiesBatchScreen", "ReceiptFromProductionQuantitiesSerialScreen", "ReceiptFromProductionQuantitiesNormalScreen" })]
        public ProductionOrder SelectedProductionOrder { get; set; }

        [CustomExposedProperty("SelectedProductionOrderLine", new string[] { "IssueForProductionLinesScreen", "IssueForProductionQuantitiesBatchScreen", "IssueForProductionQuantitiesNormalScreen", "IssueForProductionQuantitiesSerialScreen" })]
        public ProductionOrderLine SelectedProductionOrderLine { get; set; }

        /// <summary>
        /// Nothing in this class assigns it; Connect and GetConfiguration each create their own
        /// local ConfigManager instead.
        /// </summary>
        internal static ConfigManager ConfigManager { get; set; }
        /// <summary>
        /// Exposed to customization and cleared by Reset through Me.
        /// </summary>
        [CustomExposedProperty("BarCodeDecoded")]
        public BarCodeDecoded BarCodeDecoded { get; set; }

        /// <summary>
        /// The warehouse and bin selections below are static except SelectedBinLocationCode,
        /// SelectedBatchNumber and the lists, which are instance properties; Reset clears only
        /// SelectedWarehouse, SelectedBinLocationCode and SelectedBatchNumber among them.
        /// </summary>
        internal static BinLocation LastSTRequestDestination { get; set; }
        internal static Warehouse SelectedWarehouse { get; set; }
        internal static Warehouse SelectedWarehouseTo { get; set; }
        public string SelectedBinLocationCode { get; set; }
        public string SelectedBatchNumber { get; set; }
        public List<BinLocationStock> SelectedBinLocationStockListForTransfer { get; set; }
        public List<BinStockTransferBatch> SelectedBatchStockTransfers { get; set; }
        public List<BatchDeliveryLine> BatchDeliveryListForTransfer { get; set; }
        public List<DocLineAllocation> ReservedSOBatchNumberList { get; set; }

        /// <summary>
        /// An instance flag that defaults to false; nothing in this class sets or reads it.
        /// </summary>
        public bool DoReloadForIssue { get; set; }
        public BusinessPartner SelectedBusinessPartner { get; set; }

		/// <summary>
		/// Gets or sets the name of the last closed screen.
		/// </summary>
		public string LastClosedScreenName { get; set; }
		/// <summary>
		/// Gets or sets the previous ItemCode:UoM value. Is used for filtering the batch and serial number 
		/// line selection lists according to the selected uom. Is used only if the ServerSideLineSelectionFiltering 
		/// configuration setting is set.
		/// </summary>
		public static string PreviousItemCodeUoM { get; set; }

        /// <summary>
        /// An instance flag that starts as false for each new AppLogic and is not cleared by Reset.
        /// </summary>
        public bool IsItemSelectionDone { get; set; }

        #endregion

        

        #region customization

        /// <summary>
        /// Created by Connect with this instance as the first argument, so its service calls come
        /// back through this class's interface methods.
        /// </summary>
        internal static CustomizationManager CustomizationManager { get; set; }

        /// <summary>
        /// Keyed by string and recreated empty on every Connect, together with CustomPageInfo.
        /// </summary>
        internal static Dictionary<string, IMScreenCustomizationServices> CustomScreens { get; set; }

        internal static Dictionary<string, PageCustomizationInfo> CustomPageInfo { get; set; }

        #endregion

        #region Application Methods

        /// <summary>
        /// Sets the current system time using the Configuration.ServerTime property value
        /// </summary>
        public static void SetSystemTime()
        {
            // The device clock is overwritten with the server time held in Configuration, so
            // Configuration must already be loaded by GetConfiguration before this is called.
            DateTime now = AppLogic.Configuration.ServerTime;
            // Every field is assigned below before the struct is passed by reference; C# requires
            // all fields of a local struct to be definitely assigned before that call.
            SYSTEMTIME st;

            // The year fits in a short, so the cast keeps the value; for example 2024 stays 2024.
            st.Year = (short)now.Year;
            st.Month = (short)now.Month;
            st.Day = (short)now.Day;
            st.Hour = (short)now.Hour;
            st.Minute = (short)now.Minute;
            st.Second = (short)now.Second;
            st.MilliSeconds = (short)now.Millisecond;
            // The DayOfWeek enum numbers Sunday as 0 through Saturday as 6, which is the same
            // numbering SYSTEMTIME uses, so a plain cast is enough.
            st.DayOfWeek = (short)now.DayOfWeek;

            // The Boolean result of SetLocalTime is not read here.
            SetLocalTime(ref st);
        }

        /// <summary>
        /// Parses the value and return DateTime value in client specific DateFormat.
        /// Value must only contain date. So datatype of could be:
        /// numeric(any length with less than 1 digit after decimal point),
        /// VarChar[10]
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime? ParseDate(string value)
        {
            // Returns null for null or empty input and also for text the screen factory cannot
            // parse; it never throws for bad input.
            if (string.IsNullOrEmpty(value))
            {
                // A null or empty value is rejected before the screen factory is called, so that
                // factory never receives it.
                return null;
            }

            // Filled by DateParseable through its out parameter.
            DateTime? result;

            // Date parsing is delegated to the screen factory, so the accepted formats are the
            // client's.
            if (AppLogic.ScreenFactory.DateParseable(value, out result))
            {
                return result;
            }

            // When parsing fails, whatever the factory put in result is ignored and null is
            // returned.
            return null;
        }

        /// <summary>
        /// Builds a fresh BLServerCfg from a URL and timeout text alone, replacing any previous
        /// configuration object.
        /// </summary>
        public static void SetServerConfig( string serverURL, string timeout )
        {
            // A new object is built on every call, so anything not set here, such as AccessToken,
            // has its default value rather than an earlier setting.
            BLServerCfg = new BLServicesBaseInterfaces.BLServerConfiguration();
            BLServerCfg.ContextPassword = "";
            BLServerCfg.ContextUser = "";
            // Credentials are blank and the language is fixed to en-US, as in Connect.
            BLServerCfg.LanguageISO = "en-US";

            BLServerCfg.ServerURL = serverURL;
            // An empty ServiceContext; Connect puts the database name from the local configuration
            // here instead.
            BLServerCfg.ServiceContext = "";
            // A missing or non-numeric timeout falls back to TimeoutInSecs (15). Unlike Connect,
            // this sets no database context and no access token.
            BLServerCfg.Timeout = Util.IntTryParse(timeout)? int.Parse(timeout) : TimeoutInSecs;
        }

        /// <summary>
        /// Replaces the static instance Me. All later static helpers that use Me work on this new
        /// instance.
        /// </summary>
        public static bool StartUp(IScreenFactory screenFactory)
        {
            // Me is assigned before Connect runs, so it refers to the new instance even when
            // Connect then returns false.
            Me = new AppLogic(screenFactory);
            // The return value is Connect's: true only when the splash screen was opened.
            return Me.Connect();
        }

        /// <summary>
        /// Stores the screen factory in a static property, so every static helper in this class
        /// uses the factory of the most recently constructed instance.
        /// </summary>
        public AppLogic(IScreenFactory screenFactory)
        {
            // Writing the static ScreenFactory from the constructor means creating any AppLogic
            // switches every static helper to this factory.
            ScreenFactory = screenFactory;
            // Each AppLogic instance gets a new token of 32 hex digits with no hyphens (Guid
            // format "N").
            AccessToken = Guid.NewGuid().ToString("N");
            // FeedbackData starts empty for every new instance.
            FeedbackData = new ClientFeedbackData();
        }

        /// <summary>
        /// Clears only the selection state listed here. It accesses Me, so StartUp must have run
        /// first.
        /// </summary>
        public void Reset()
        {
            // IMPORTANT: if you would like to clear any data before the AppLogic is deallocated or in unload time of the class, please do it here.
            SelectedPickList = null;
            // Static selections are cleared directly and instance ones through Me, so calling
            // Reset on an instance other than Me still clears Me's instance values, not its own.
            SelectedWarehouse = null;
            Me.SelectedPickListLineSBB = null;
            Me.SelectedPickListLine = null;
            Me.SelectedBatchNumber = null;
            Me.SelectedBinLocationCode = null;
            SelectedUoMGroupDetails = null;
            Me.BarCodeDecoded = null;
            Me.SelectedPrinter = null;
        }

        /// <summary>
        /// Needs BLRequestCtx from Connect. On failure the returned value is device time in UTC;
        /// the server time is returned as it comes from the service.
        /// </summary>
        public static DateTime GetServerTime()
        {
            // If the server call fails, the error is shown and the device's current UTC time is
            // returned instead.
            DateTime now = DateTime.UtcNow;
            try
            {
                // Each call opens and disposes its own LMSServices.
                using (var service = new LMSServices())
                {
                    now = service.Services.GetServerTime(BLRequestCtx);
                }
            }
            catch (Exception ex)
            {
                // The message is shown to the user and the method continues, so callers always get
                // a DateTime back and cannot tell from it whether the server call worked.
                HandleException(ex);
            }
            return now;
        }

        /// <summary>
        /// One timer for the whole process, even though LogoutTimerReset is an instance method.
        /// </summary>
        private static System.Threading.Timer LogoutTimer { get; set; }

        /// <summary>
        /// Runs on the timer thread. It only clears state; the splash screen notices that Employee
        /// is null and shows the message.
        /// </summary>
        public static void LogoutTimerExpired() 
        {
            // The timer is disposed first, so it cannot fire a second time while the logout is
            // being handled.
            LogoutTimerDispose();
            // Employee is cleared through Me after the timer is disposed and before any pick list
            // call, so it is null even if that call then throws.
            Me.Employee = null;
            // The pick list is handed back to the server only when a pick list is selected and
            // PickListReleaseOnTimeout is set. Exceptions from this call are not caught here.
            if ((SelectedPickList != null) && Configuration.PickListReleaseOnTimeout)
            {
                // A new service connection is opened just for this call and disposed when the
                // using block ends.
                using (var service = new LMSServices())
                {
                    service.Services.TakePickList(BLRequestCtx, SelectedPickList.AbsEntry, int.MinValue);
                }
            }
            // LogoutTimerCallBack is called from a different thread so it cannot show messages. Coredll exception occurs in that case
            // Event handler in splashscreen checks whether employee has been set to null and shows the error message
        }

        /// <summary>
        /// Uses LogoutTimerCallback, which must be assigned before the first reset. The timer is
        /// created only once and reused afterwards.
        /// </summary>
        public void LogoutTimerReset()
        {
            // A TimeoutInterval of zero or less disables the idle logout; no timer is created or
            // restarted.
            if (Configuration.TimeoutInterval <= 0)
            {
                return;
            }
            // The interval in seconds is multiplied by 1000 as an int, so values must stay at or
            // below 2147483 seconds for the product to fit.
            if (LogoutTimer == null)
            {
                // The interval is given in seconds and converted to milliseconds, for example 300
                // becomes 300000. With a period of Timeout.Infinite the timer fires once and does
                // not repeat.
                LogoutTimer = new System.Threading.Timer(LogoutTimerCallback, null, Configuration.TimeoutInterval * 1000, Timeout.Infinite);
            }
            else
            {
                // Calling Change restarts the countdown from the full interval, so every reset
                // postpones the logout.
                LogoutTimer.Change(Configuration.TimeoutInterval * 1000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Static, so the splash or login code can stop the timer without an AppLogic instance.
        /// </summary>
        public static void LogoutTimerDispose()
        {
            // Safe to call repeatedly; after disposal the timer property is null, so the next
            // reset creates a new timer.
            if (LogoutTimer == null)
            {
                return;
            }
            // Dispose stops further callbacks from being queued; the property is cleared next so
            // LogoutTimerReset builds a fresh timer instead of calling Change on a disposed one.
            LogoutTimer.Dispose();
            LogoutTimer = null;
        }

        public static List<KeyValuePair<string, string>> DiscoverServers()
        {
            // A new DiscoveryClient is created on each call and not kept.
            DiscoveryClient discoveryClient = new DiscoveryClient();
            List<DiscoveryClient.ServerInfo> serverInfo = discoveryClient.DiscoverServers();
            // The result list is created before discovery is checked, which is why the caller gets
            // an empty list rather than null.
            List<KeyValuePair<string, string>> dropDownText = new List<KeyValuePair<string, string>>();
            // A null or empty discovery result gives an empty list, never null.
            if (serverInfo != null && serverInfo.Count > 0)
            {
                // Servers are added in the order discovery returned them, and duplicates are kept.
                foreach (DiscoveryClient.ServerInfo si in serverInfo)
                {
                    // The key is the display name and the value is the host name.
                    dropDownText.Add(new KeyValuePair<string, string>(si.ServerName, si.Hostname));
                }
            }

            // For example, one server named "Main" on host "wh-srv" gives a single pair with key
            // "Main" and value "wh-srv".
            return dropDownText;
        }

        /// <summary>
        /// Public and static, so it can run before or after Connect; called before
        /// GetConfiguration, it sets ClientVersion only.
        /// </summary>
        public static void GetClientAndServerVersions()
        {
            // The client version is the version of the assembly that contains AppLogic.
            ClientVersion = Assembly.GetExecutingAssembly().GetName().Version;
            // Without AdminInfo, only the client version is set and ServerVersion keeps its
            // previous value.
            if (AdminInfo == null)
            {
                return;
            }
            // The server version is built from the four parts that GetStartUpConfiguration
            // returned, so it is only available after GetConfiguration has succeeded.
            ServerVersion = new Version(AdminInfo.ServerVersionMajor, AdminInfo.ServerVersionMinor, AdminInfo.ServerVersionBuild, AdminInfo.ServerVersionRevision);
        }

        /// <summary>
        /// Connects to the server, loads configuration, checks client and server version
        /// compatibility, prepares customization and opens the splash screen. Returns false on any
        /// failure.
        /// </summary>
        public bool Connect()
        {
            // The customization dictionaries are recreated on every Connect, so a reconnect starts
            // with empty custom pages, screens and protected fields.
            CustomPageInfo = new Dictionary<string, PageCustomizationInfo>();
            // Recreated before the server URL check, so even a Connect that fails at once leaves
            // these dictionaries empty.
            CustomScreens = new Dictionary<string, IMScreenCustomizationServices>();
            ProtectedFields = new Dictionary<string,object>();
            // A local ConfigManager read fresh from the device settings; the static ConfigManager
            // property is not used here.
            ConfigManager configManager = new ConfigManager();
            // Without a configured server URL, Connect fails immediately and no server call is
            // made.
            if (string.IsNullOrEmpty(configManager.ServerURL.Value))
            {
                // On this path BLServerCfg, BLRequestCtx and the loaded configuration keep
                // whatever an earlier Connect left in them.
                return false;
            }
            // A fresh configuration object replaces the one from any earlier Connect or
            // SetServerConfig.
            BLServerCfg = new BLServicesBaseInterfaces.BLServerConfiguration();
            BLServerCfg.ContextPassword = "";
            BLServerCfg.ContextUser = "";
            BLServerCfg.LanguageISO = "en-US";
            BLServerCfg.ServerURL = configManager.ServerURL.Value;
            // The database name from local settings becomes the service context, which
            // SetServerConfig leaves empty.
            BLServerCfg.ServiceContext = configManager.Database.Value;
            // Sends the per-instance token created in the constructor, so every request from this
            // AppLogic instance carries the same token.
            BLServerCfg.AccessToken = AccessToken;
            // A missing or non-numeric Timeout setting falls back to TimeoutInSecs (15).
            BLServerCfg.Timeout = Util.IntTryParse(configManager.Timeout.Value) ? int.Parse(configManager.Timeout.Value) : TimeoutInSecs;
            
            // The request context is built from BLServerCfg at this point, before GetConfiguration
            // changes Timeout.
            BLRequestCtx = BLServicesFactory.GetRequestContext(BLServerCfg);

            // GetConfiguration uses the BLRequestCtx built just above, so the two steps must stay
            // in this order.
            try
            {
                // If configuration cannot be loaded, the error is shown together with the server
                // URL and Connect returns false before any version check.
                GetConfiguration();
            }

            catch (Exception ex)
            {
                // This overload always shows an error with the server URL, even for messages that
                // HandleException would show as a warning.
                HandleException(ex, BLServerCfg.ServerURL);
                return false;
            }

            // This must run after GetConfiguration, because the server version comes from the
            // AdminInfo loaded there.
            GetClientAndServerVersions();

            // In demo mode the version check is skipped entirely.
            if (!DemoMode)
            {
                // Only Major and Minor have to match; Build and Revision may differ. For example,
                // client 9.03.05.0017 with server 9.03.07.0002 is accepted, but server
                // 9.04.00.0000 is rejected.
                if ((ClientVersion.Major != ServerVersion.Major) || (ClientVersion.Minor != ServerVersion.Minor))
                {
                    // The message text is built directly and not passed through TranslateText, so
                    // it appears in English whatever the language setting.
                    ScreenFactory.ShowErrorMessage(string.Format("Server version (" + ServerVersionStr + ") is not compatible" + Environment.NewLine + "with Client version (" + ClientVersionStr + ")"), null);
                    return false;
                }
            }
 
            // Device-level diagnostic logging starts before login, so it is tagged with employee
            // ID 0.
            if (Configuration.DiagnosticLogEnableDevice)
            {
                // Turning logging on also sets the LMSClient flag and tells the screen factory, as
                // EnableDiagnosticLogging does for each call.
                EnableDiagnosticLogging(true, 0);
                // The logger delegate is optional; nothing is written when none has been
                // registered.
                if (LMSClient.TheDiagnosticLoggerMethod != null)
                {
                    // The version line goes to the logger after the start line that
                    // EnableDiagnosticLogging writes.
                    LMSClient.TheDiagnosticLoggerMethod(string.Format("Server version (" + ServerVersionStr + "), Client version (" + ClientVersionStr + ")"));
                }
            }

            try
            {
                // This instance is passed in, so customization service calls come back through
                // ExecuteUserQuery and GetCustomizationDataFromServer here.
                CustomizationManager = new CustomizationManager(this, MOBILEPROGRAMID, CustomizationDebugMode);
                // In demo mode, customization data is not downloaded; the manager is still
                // created.
                if (!DemoMode) // do not load customization data in demo mode
                {
                    // A download failure lands in the catch below and Connect returns false
                    // without opening the splash screen.
                    CustomizationManager.DownloadCustomizationData();
                }
                // The splash screen is created last, so it only opens after configuration, the
                // version check and customization have all succeeded.
                ScreenFactory.SetAdminInfo(AppLogic.AdminInfo);
                // SplashEvents is replaced on every successful Connect and receives the same
                // AdminInfo as the screen factory.
                SplashEvents = new SplashEvents(AppLogic.AdminInfo);
                ScreenFactory.NewSplashScreen(SplashEvents);
            }
            catch (Exception ex)
            {
                // Failures in customization or splash creation use the plain HandleException, so
                // the server URL is not added to the message.
                HandleException(ex);
                return false;
            }
            // True means the splash screen is open. Every failure path has already shown its own
            // message before returning false.
            return true;
        }

        /// <summary>
        /// Static and dependent on BLRequestCtx and BLServerCfg, so Connect has to build both
        /// before calling it. Exceptions are not caught here; Connect catches them.
        /// </summary>
        public static void GetConfiguration()
        {
            // One LMSServices instance serves both configuration calls and is disposed afterwards,
            // including when one of them throws.
            using (var service = new LMSServices())
            {
                // AdminInfo is loaded first and Configuration second; the timeout is adjusted only
                // after both calls have returned. Any exception from the service propagates to the
                // caller.
                AdminInfo = (AdminInfo)service.Services.GetStartUpConfiguration(BLRequestCtx);
                // The language in AdminInfo is replaced by the one chosen in the local
                // configuration.
                AdminInfo.Language = C.Languages[new ConfigManager().Language.Value];
                // Loaded after AdminInfo; if this call fails, AdminInfo has already been replaced
                // while Configuration keeps its previous value.
                Configuration = service.Services.GetConfiguration(BLRequestCtx);
                // A second local ConfigManager is created here to read the Timeout setting; the
                // one created for the language line is not reused.
                ConfigManager configManager = new ConfigManager();
                // The final request timeout is the server's KillTimeout plus the locally
                // configured timeout. For example, KillTimeout 30 with a configured "20" gives 50;
                // with an unparseable setting it gives 30 + 15 = 45. This replaces the value set
                // in Connect.
                BLServerCfg.Timeout = AdminInfo.KillTimeout + (Util.IntTryParse(configManager.Timeout.Value) ? int.Parse(configManager.Timeout.Value) : TimeoutInSecs);
            }
        }

        /// <summary>
        /// Does nothing when no screen factory is set, so it is harmless to call before StartUp.
        /// </summary>
        internal static void SuspendUI()
        {
            // Lets callers suspend screen updates without first checking whether a factory exists.
            if (AppLogic.ScreenFactory != null)
            {
                AppLogic.ScreenFactory.SuspendUI();
            }
        }

        /// <summary>
        /// Does nothing when no screen factory is set, as in SuspendUI.
        /// </summary>
        internal static void ResumeUI()
        {
            if (AppLogic.ScreenFactory != null)
            {
                AppLogic.ScreenFactory.ResumeUI();
            }
        }

        /// <summary>
        /// Forwards the text and the params array to the screen factory unchanged; ScreenFactory
        /// must be set, as there is no null check here.
        /// </summary>
        public static string TranslateText(string text, params object[] parameters)
        {
            return AppLogic.ScreenFactory.TranslateText(text, parameters);
        }

        /// <summary>
        /// This overload and the similar one-argument helpers below pass string.Empty, not null, as
        /// the details.
        /// </summary>
        internal static void ShowErrorMessage(string message)
        {
			AppLogic.ScreenFactory.ShowErrorMessage(message, string.Empty);
		}

		/// <summary>
		/// Passes message and details straight to the screen factory, with no cleanup such as
		/// GetExceptionMessage does.
		/// </summary>
		internal static void ShowErrorMessage(string message, string details)
		{
			AppLogic.ScreenFactory.ShowErrorMessage(message, details);
		}

		/// <summary>
		/// Warning counterpart of ShowErrorMessage, with empty details.
		/// </summary>
		internal static void ShowWarningMessage(string message)
		{
			AppLogic.ScreenFactory.ShowWarningMessage(message, string.Empty);
		}

		internal static void ShowWarningMessage(string message, string details)
		{
			AppLogic.ScreenFactory.ShowWarningMessage(message, details);
		}

		/// <summary>
		/// Information counterpart, with empty details.
		/// </summary>
		internal static void ShowInformationMessage(string message)
		{
			AppLogic.ScreenFactory.ShowInformationMessage(message, string.Empty);
		}

		internal static void ShowInformationMessage(string message, string details)
		{
			AppLogic.ScreenFactory.ShowInformationMessage(message, details);
		}

		/// <summary>
		/// Returns the factory's answer, where true stands for the yes choice.
		/// </summary>
		internal static bool ShowYesNoMessage(string message)
		{
			return AppLogic.ScreenFactory.ShowYesNoMessageBox(message);
		}

		/// <summary>
		/// The warning test looks only at the outermost exception's Message, while
		/// GetExceptionMessage may take its text from an inner exception. So a marker found only on
		/// an inner exception still produces an error box, but one whose text begins with the
		/// replacement label.
		/// </summary>
		public static void HandleException(Exception ex)
		{
            // Messages carrying the "***SBO***" marker are shown as warnings; all others are shown
            // as errors. The full exception text goes into the details.
            if (ex != null && ex.Message != null && ex.Message.Contains("***SBO***"))
            {
                AppLogic.ScreenFactory.ShowWarningMessage(GetExceptionMessage(ex), ex.ToString());
            }
            else
            {
                AppLogic.ScreenFactory.ShowErrorMessage(GetExceptionMessage(ex), ex.ToString());
            }
        }

        /// <summary>
        /// Unlike HandleException(Exception), this overload does not look for the marker and always
        /// shows an error.
        /// </summary>
        internal static void HandleException(Exception ex, string serverURL)
        {
            // The server URL is appended to the message so a connection failure shows which server
            // was tried.
            AppLogic.ScreenFactory.ShowErrorMessage(GetExceptionMessage(ex) + " (" + serverURL + ")", ex.ToString());
        }

        /// <summary>
        /// Only writes to the log through the screen factory; nothing is shown to the user.
        /// </summary>
        internal static void LogError(string message, string details)
        {
            AppLogic.ScreenFactory.LogError(message, details);
        }

        internal static void LogWarning(string message, string details)
        {
            AppLogic.ScreenFactory.LogWarning(message, details);
        }

        internal static void LogInformation(string message)
        {
            // Logs with empty details, like the one-argument message helpers.
            AppLogic.ScreenFactory.LogInformation(message, string.Empty);
        }

        internal static void LogInformation(string message, string details)
        {
            AppLogic.ScreenFactory.LogInformation(message, details);
        }

        /// <summary>
        /// Walks the exception chain, keeps one message, replaces the marker and then passes the
        /// text to GetUserFriendlyErrorMessage for cleanup.
        /// </summary>
        internal static string GetExceptionMessage(Exception ex)
        {
            // A null exception gives a null message.
            if (ex == null)
            {
                // Returning early keeps the later Replace calls from running on a missing message.
                return null;
            }
           
            // The outermost message is the fallback when every inner exception is filtered out.
            string userexceptionMsg = ex.Message;
            // Walks down to the innermost exception and keeps the deepest message that does not
            // contain "(500)" or "(401)". For example, outer "Request failed", then "(500)
            // Internal Server Error", then "Bin locked" gives "Bin locked".
            while (ex.InnerException != null)
            {
                // The parameter itself is moved down the chain, so after the loop it refers to the
                // innermost exception; only the kept message text is used from here on.
                ex = ex.InnerException;
                // The test is a plain substring match, so "(500)" anywhere in the text filters
                // that exception out. When every inner message is filtered, the outermost one
                // stays: outer "Request failed" with a single inner "(401) Unauthorized" gives
                // "Request failed".
                if (!ex.Message.Contains("(500)") && !ex.Message.Contains("(401)"))
                {
                    userexceptionMsg = ex.Message;
                }
            }

            // The "***SBO***" marker is replaced with readable text before cleanup.
            return GetUserFriendlyErrorMessage(userexceptionMsg.Replace("***SBO***", "SAP message: "));
        }

        /// <summary>
        /// Turns a JSON-style server error into short readable text by plain string replacements;
        /// no JSON parser is used, so text that does not match these patterns passes through mostly
        /// unchanged.
        /// </summary>
        private static string GetUserFriendlyErrorMessage(string exMessage)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(exMessage))
            {
                return exMessage;
            }

            // Strips a JSON error wrapper. For example, {"Message":"An error has
            // occurred.","ExceptionMessage":"Bin locked","ExceptionType":"X"} becomes Error: "Bin
            // locked".
            exMessage = exMessage.Replace("\"Message\":\"An error has occurred.\"", "Error: ");
            // Every brace is removed, including any that are part of the real message text.
            exMessage = exMessage.Replace("{", "");
            exMessage = exMessage.Replace("}", "");
            // Removes the key of the inner message together with the comma before it, so the
            // remaining value follows straight after "Error: ".
            exMessage = exMessage.Replace(",\"ExceptionMessage\":", "");
            // Searches for the key with its quotes, so a bare ExceptionType word without quotes
            // does not cut the text.
            int exceptionTypeIndex = exMessage.IndexOf("\"ExceptionType\"");
            // The text is cut only when "ExceptionType" appears after the first character; at
            // position 0 or when absent, it is kept whole.
            if (exceptionTypeIndex > 0)
            {
                exMessage = exMessage.Substring(0, exceptionTypeIndex);
            }
            // Removes the comma left before the cut-off ExceptionType part.
            exMessage = exMessage.TrimEnd(',');
            // Escaped quotes become plain quotes before backslashes are removed, so a message such
            // as Bin \"A1\" locked keeps its quotes and reads Bin "A1" locked.
            exMessage = exMessage.Replace("\\\"", "\"");
            // Backslashes are kept in "File not found" messages so that file paths stay readable;
            // elsewhere they are removed as escape leftovers.
            if (!exMessage.Contains("File not found"))
            {
                // Every remaining backslash is removed, so a text like a\b becomes ab unless the
                // message is about a missing file.
                exMessage = exMessage.Replace("\\", "");
            }
            // When only the wrapper was left, with no real message, a generic text is shown
            // instead of a bare "Error: ".
            if (exMessage == "Error: ")
            {
                // Only an exact match is replaced. For example {"Message":"An error has
                // occurred."} becomes "Error: " after the earlier steps, and is then swapped for
                // this text.
                exMessage = "An internal server error has occured.";
            }
            return exMessage;
        }

		/// <summary>
		/// Unlike the other screen openers, this one has no try/catch, so errors propagate to the
		/// caller.
		/// </summary>
		internal static void NewLoginScreen()
        {
			// The events object is stored before the screen is opened, as in the other openers.
			LoginEvents = new LoginEvents();
			AppLogic.ScreenFactory.NewLoginScreen(LoginEvents);
        }

		/// <summary>
		/// Like every New...Screen method below, it replaces the stored events object with a new
		/// one and opens the screen. Errors are shown through HandleException rather than thrown to
		/// the caller.
		/// </summary>
		internal static void NewMainMenuScreen()
		{
			try
			{
				// The property is replaced before the screen call, so if opening the screen
				// throws, it already holds the new, unused events object.
				MainMenuEvents = new MainMenuEvents();
				AppLogic.ScreenFactory.NewMainMenuScreen(MainMenuEvents);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		internal static void NewBinAttributesScreen()
		{
			try
			{
				// Created without arguments; the screen receives nothing but the events object.
				BinAttributesEvents = new BinAttributesEvents();
				AppLogic.ScreenFactory.NewBinAttributesScreen(BinAttributesEvents);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

        internal static void NewBusinessPartnerSelectionScreen(bool isSupplier)
        {
            try
            {
                // The supplier flag goes only to the screen; the events object is created without
                // it.
                BusinessPartnerSelectionEvents = new BusinessPartnerSelectionEvents();
                AppLogic.ScreenFactory.NewBusinessPartnerSelectionScreen(BusinessPartnerSelectionEvents, isSupplier);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewBusinessPlaceSelectionScreen()
        {
            try
            {
                // Like the other selection screens, it opens with a new events object and no other
                // arguments.
                BusinessPlaceSelectionEvents = new BusinessPlaceSelectionEvents();
                AppLogic.ScreenFactory.NewBusinessPlaceSelectionScreen(BusinessPlaceSelectionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #region CreateDelivery

        internal static void NewCreateDeliveryScreen()
        {
            try
            {
                // The create delivery flow has a header screen, a lines screen and three quantity
                // screens for normal, batch and serial items, each with its own events property.
                CreateDeliveryEvents = new CreateDeliveryEvents();
                AppLogic.ScreenFactory.NewCreateDeliveryScreen(CreateDeliveryEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateDeliveryLinesScreen()
        {
            try
            {
                CreateDeliveryLinesEvents = new CreateDeliveryLinesEvents();
                AppLogic.ScreenFactory.NewCreateDeliveryLinesScreen(CreateDeliveryLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateDeliveryQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                CreateDeliveryQuantitiesNormalEvents = new CreateDeliveryQuantitiesNormalEvents();
                // hasTotalQuantity is passed to the screen only; the events object is created
                // without it. The batch and serial variants below do the same.
                AppLogic.ScreenFactory.NewCreateDeliveryQuantitiesNormalScreen(CreateDeliveryQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateDeliveryQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                CreateDeliveryQuantitiesBatchEvents = new CreateDeliveryQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewCreateDeliveryQuantitiesBatchScreen(CreateDeliveryQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateDeliveryQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                CreateDeliveryQuantitiesSerialEvents = new CreateDeliveryQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewCreateDeliveryQuantitiesSerialScreen(CreateDeliveryQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

        #region Batch Delivery
        internal static void NewBatchDeliveryScreen()
        {
            try
            {
                // The batch delivery screens use their own events properties, separate from the
                // create delivery ones.
                BatchDeliveryEvents = new BatchDeliveryEvents();
                AppLogic.ScreenFactory.NewBatchDeliveryScreen(BatchDeliveryEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewBatchDeliveryLinesScreen()
        {
            try
            {
                BatchDeliveryLinesEvents = new BatchDeliveryLinesEvents();
                AppLogic.ScreenFactory.NewBatchDeliveryLinesScreen(BatchDeliveryLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        internal static void NewCreateGoodsReceiptPOScreen()
        {
            try
            {
                // The create goods receipt PO header screen receives only its events object.
                CreateGoodsReceiptPOEvents = new CreateGoodsReceiptPOEvents();
                AppLogic.ScreenFactory.NewCreateGoodsReceiptPOScreen(CreateGoodsReceiptPOEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateGoodsReceiptPOLinesScreen()
        {
            try
            {
                CreateGoodsReceiptPOLinesEvents = new CreateGoodsReceiptPOLinesEvents();
                // As with the header, no flags are passed to the lines screen.
                AppLogic.ScreenFactory.NewCreateGoodsReceiptPOLinesScreen(CreateGoodsReceiptPOLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateGoodsReceiptPOQuantitiesNormalScreen(bool hasTotalQuantity, bool isFreeGRPO)
        {
            try
            {
                // The free-GRPO flag is passed to both the events object and the screen, so the
                // two must agree.
                CreateGoodsReceiptPOQuantitiesNormalEvents = new CreateGoodsReceiptPOQuantitiesNormalEvents(isFreeGRPO);
                AppLogic.ScreenFactory.NewCreateGoodsReceiptPOQuantitiesNormalScreen(CreateGoodsReceiptPOQuantitiesNormalEvents, hasTotalQuantity, isFreeGRPO);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateGoodsReceiptPOQuantitiesBatchScreen(bool hasTotalQuantity, bool isFreeGRPO)
        {
            try
            {
                // Same pattern as the normal quantities screen: the free-GRPO flag goes both to
                // the events constructor and to the screen.
                CreateGoodsReceiptPOQuantitiesBatchEvents = new CreateGoodsReceiptPOQuantitiesBatchEvents(isFreeGRPO);
                AppLogic.ScreenFactory.NewCreateGoodsReceiptPOQuantitiesBatchScreen(CreateGoodsReceiptPOQuantitiesBatchEvents, hasTotalQuantity, isFreeGRPO);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateGoodsReceiptPOQuantitiesSerialScreen(bool hasTotalQuantity, bool isFreeGRPO)
        {
            try
            {
                // The serial variant follows the same pattern, with the flag given to both the
                // events and the screen.
                CreateGoodsReceiptPOQuantitiesSerialEvents = new CreateGoodsReceiptPOQuantitiesSerialEvents(isFreeGRPO);
                AppLogic.ScreenFactory.NewCreateGoodsReceiptPOQuantitiesSerialScreen(CreateGoodsReceiptPOQuantitiesSerialEvents, hasTotalQuantity, isFreeGRPO);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateSOWithBatchScreen()
        {
            try
            {
                // Create sales order with batch uses its own header and lines events properties.
                CreateSOWithBatchEvents = new CreateSOWithBatchEvents();
                AppLogic.ScreenFactory.NewCreateSOWithBatchScreen(CreateSOWithBatchEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreateSOLinesWithBatchScreen()
        {
            try
            {
                CreateSOLinesWithBatchEvents = new CreateSOLinesWithBatchEvents();
                AppLogic.ScreenFactory.NewCreateSOLinesWithBatchScreen(CreateSOLinesWithBatchEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #region Credit Note
        internal static void NewCreditNoteScreen()
        {
            try
            {
                // The credit note screens follow the create delivery layout: header, lines and
                // three quantity screens.
                CreditNoteEvents = new CreditNoteEvents();
                AppLogic.ScreenFactory.NewCreditNoteScreen(CreditNoteEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreditNoteLinesScreen()
        {
            try
            {
                CreditNoteLinesEvents = new CreditNoteLinesEvents();
                AppLogic.ScreenFactory.NewCreditNoteLinesScreen(CreditNoteLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreditNoteQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                CreditNoteQuantitiesNormalEvents = new CreditNoteQuantitiesNormalEvents();
                // hasTotalQuantity is forwarded to the screen only.
                AppLogic.ScreenFactory.NewCreditNoteQuantitiesNormalScreen(CreditNoteQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreditNoteQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                CreditNoteQuantitiesSerialEvents = new CreditNoteQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewCreditNoteQuantitiesSerialScreen(CreditNoteQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewCreditNoteQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                CreditNoteQuantitiesBatchEvents = new CreditNoteQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewCreditNoteQuantitiesBatchScreen(CreditNoteQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

        #region Folio Numbering
        internal static void NewFolioNumberingScreen(MobileTransactionParameters transactionParameters)
        {
            try
            {
                // The transaction parameters go to the screen factory, not to the events object.
                FolioNumberingEvents = new FolioNumberingEvents();
                AppLogic.ScreenFactory.NewFolioNumberingScreen(FolioNumberingEvents, transactionParameters);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

        #region Goods Receipt

        internal static void NewGoodsIssueScreen()
        {
            try
            {
                // The goods issue screens sit in the region named Goods Receipt, next to the goods
                // receipt screens.
                GoodsIssueEvents = new GoodsIssueEvents();
                AppLogic.ScreenFactory.NewGoodsIssueScreen(GoodsIssueEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsIssueLinesScreen()
        {
            try
            {
                GoodsIssueLinesEvents = new GoodsIssueLinesEvents();
                AppLogic.ScreenFactory.NewGoodsIssueLinesScreen(GoodsIssueLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsIssueQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                GoodsIssueQuantitiesNormalEvents = new GoodsIssueQuantitiesNormalEvents();
                // hasTotalQuantity reaches only the screen; the three goods issue quantity openers
                // differ only in the events type and the factory method.
                AppLogic.ScreenFactory.NewGoodsIssueQuantitiesNormalScreen(GoodsIssueQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsIssueQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                GoodsIssueQuantitiesBatchEvents = new GoodsIssueQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewGoodsIssueQuantitiesBatchScreen(GoodsIssueQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsIssueQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                GoodsIssueQuantitiesSerialEvents = new GoodsIssueQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewGoodsIssueQuantitiesSerialScreen(GoodsIssueQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptScreen()
        {
            try
            {
                // Goods receipt has only a header and a lines screen here, with no separate
                // quantity screens.
                GoodsReceiptEvents = new GoodsReceiptEvents();
                AppLogic.ScreenFactory.NewGoodsReceiptScreen(GoodsReceiptEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptLinesScreen()
        {
            try
            {
                GoodsReceiptLinesEvents = new GoodsReceiptLinesEvents();
                AppLogic.ScreenFactory.NewGoodsReceiptLinesScreen(GoodsReceiptLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

        internal static void NewGoodsReceiptPOScreen(bool isGoodsReturn)
        {
            try
            {
                // The goods return flag comes from the caller here, while the lines and quantities
                // openers below take it from SelectedPurchaseDocument.
                GoodsReceiptPOEvents = new GoodsReceiptPOEvents(isGoodsReturn);
                AppLogic.ScreenFactory.NewGoodsReceiptPOScreen(GoodsReceiptPOEvents, isGoodsReturn);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptPOPostSelectionScreen()
        {
            try
            {
                GoodsReceiptPOPostSelectionEvents = new GoodsReceiptPOPostSelectionEvents();
                // Created without arguments; the screen reads whatever selection state it needs
                // elsewhere.
                AppLogic.ScreenFactory.NewGoodsReceiptPOPostSelectionScreen(GoodsReceiptPOPostSelectionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptPOLinesScreen()
        {
            try
            {
                GoodsReceiptPOLinesEvents = new GoodsReceiptPOLinesEvents();
                // Reads SelectedPurchaseDocument, so a purchase document must be selected first;
                // if it is null, the resulting exception is shown through HandleException.
                AppLogic.ScreenFactory.NewGoodsReceiptPOLinesScreen(GoodsReceiptPOLinesEvents, SelectedPurchaseDocument.IsGoodsReturnRequest);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptPOAPReserveInvoiceLinesScreen()
        {
            try
            {
                GoodsReceiptPOAPReserveInvoiceLinesEvents = new GoodsReceiptPOAPReserveInvoiceLinesEvents();
                // Unlike the lines screen, this opener does not read SelectedPurchaseDocument.
                AppLogic.ScreenFactory.NewGoodsReceiptPOAPReserveInvoiceLinesScreen(GoodsReceiptPOAPReserveInvoiceLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptPOQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                GoodsReceiptPOQuantitiesNormalEvents = new GoodsReceiptPOQuantitiesNormalEvents();
                // Requires SelectedPurchaseDocument, as on the lines screen.
                AppLogic.ScreenFactory.NewGoodsReceiptPOQuantitiesNormalScreen(GoodsReceiptPOQuantitiesNormalEvents, hasTotalQuantity, SelectedPurchaseDocument.IsGoodsReturnRequest);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptPOQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                GoodsReceiptPOQuantitiesBatchEvents = new GoodsReceiptPOQuantitiesBatchEvents();
                // Also reads SelectedPurchaseDocument, so the same precondition applies to the
                // batch and serial openers.
                AppLogic.ScreenFactory.NewGoodsReceiptPOQuantitiesBatchScreen(GoodsReceiptPOQuantitiesBatchEvents, hasTotalQuantity, SelectedPurchaseDocument.IsGoodsReturnRequest);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewGoodsReceiptPOQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                GoodsReceiptPOQuantitiesSerialEvents = new GoodsReceiptPOQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewGoodsReceiptPOQuantitiesSerialScreen(GoodsReceiptPOQuantitiesSerialEvents, hasTotalQuantity, SelectedPurchaseDocument.IsGoodsReturnRequest);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #region InventoryCounting

        internal static void NewInventoryCountingScreen()
        {
            try
            {
                // Normal and quick inventory counting use separate events properties for each of
                // their three screens.
                InventoryCountingEvents = new InventoryCountingEvents();
                AppLogic.ScreenFactory.NewInventoryCountingScreen(InventoryCountingEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewQuickInventoryCountingScreen()
        {
            try
            {
                QuickInventoryCountingEvents = new QuickInventoryCountingEvents();
                AppLogic.ScreenFactory.NewQuickInventoryCountingScreen(QuickInventoryCountingEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewInventoryCountingLocationScreen()
        {
            try
            {
                InventoryCountingLocationEvents = new InventoryCountingLocationEvents();
                // The location screen's events object is created without arguments.
                AppLogic.ScreenFactory.NewInventoryCountingLocationScreen(InventoryCountingLocationEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewQuickInventoryCountingLocationScreen()
        {
            try
            {
                QuickInventoryCountingLocationEvents = new QuickInventoryCountingLocationEvents();
                AppLogic.ScreenFactory.NewQuickInventoryCountingLocationScreen(QuickInventoryCountingLocationEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewInventoryCountingQuantitiesScreen( string warehouseCode, string binCode )
        {
            try
            {
                InventoryCountingQuantitiesEvents = new InventoryCountingQuantitiesEvents();
                // The warehouse and bin codes go to the screen only; the events object is created
                // without them.
                AppLogic.ScreenFactory.NewInventoryCountingQuantitiesScreen(InventoryCountingQuantitiesEvents, warehouseCode, binCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewQuickInventoryCountingQuantitiesScreen(string warehouseCode, string binCode)
        {
            try
            {
                QuickInventoryCountingQuantitiesEvents = new QuickInventoryCountingQuantitiesEvents();
                // Same as the inventory counting quantities screen, but storing the events in the
                // quick counting property.
                AppLogic.ScreenFactory.NewQuickInventoryCountingQuantitiesScreen(QuickInventoryCountingQuantitiesEvents, warehouseCode, binCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

        #region Issue for Production

        internal static void NewIssueForProductionScreen()
        {
            try
            {
                // Issue for production follows the header, lines and three quantity screens
                // layout.
                IssueForProductionEvents = new IssueForProductionEvents();
                AppLogic.ScreenFactory.NewIssueForProductionScreen(IssueForProductionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewIssueForProductionLinesScreen()
        {
            try
            {
                IssueForProductionLinesEvents = new IssueForProductionLinesEvents();
                AppLogic.ScreenFactory.NewIssueForProductionLinesScreen(IssueForProductionLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewIssueForProductionQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                IssueForProductionQuantitiesNormalEvents = new IssueForProductionQuantitiesNormalEvents();
                // hasTotalQuantity goes to the screen only.
                AppLogic.ScreenFactory.NewIssueForProductionQuantitiesNormalScreen(IssueForProductionQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewIssueForProductionQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                IssueForProductionQuantitiesBatchEvents = new IssueForProductionQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewIssueForProductionQuantitiesBatchScreen(IssueForProductionQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewIssueForProductionQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                IssueForProductionQuantitiesSerialEvents = new IssueForProductionQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewIssueForProductionQuantitiesSerialScreen(IssueForProductionQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

		#region item selection

        /// <summary>
        /// Create a selection screen by getting all items and binlocation quantities are suitable
        /// </summary>
        internal static void NewItemSelectionScreen(bool isDocFilter)
        {
            try
            {
                ItemSelectionEvents = new ItemSelectionEvents();
                // The doc filter flag goes to the screen only.
                AppLogic.ScreenFactory.NewItemSelectionScreen(ItemSelectionEvents, isDocFilter);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Create a selection screen by getting all items and binlocation quantities are suitable
        /// </summary>
        internal static void NewItemSelectionScreen(List<Item> items)
        {
            try
            {
                ItemSelectionEvents = new ItemSelectionEvents();
                // This overload passes a prepared item list instead of the doc filter flag; both
                // overloads store into the same ItemSelectionEvents property.
                AppLogic.ScreenFactory.NewItemSelectionScreen(ItemSelectionEvents, items);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

		#region LockBinLocation

        internal static void NewLockBinLocationScreen()
        {
            try
            {
                // The lock bin location screen receives only its events object.
                LockBinLocationEvents = new LockBinLocationEvents();
                AppLogic.ScreenFactory.NewLockBinLocationScreen(LockBinLocationEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
		#endregion

		#region Packing

        internal static void NewPackingScreen()
        {
            try
            {
                // Packing uses three screens; only the quantities screen takes extra data, through
                // its events constructor.
                PackingEvents = new PackingEvents();
                AppLogic.ScreenFactory.NewPackingScreen(PackingEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPackingLinesScreen()
        {
            try
            {
                // The lines screen receives only its events object.
                PackingLinesEvents = new PackingLinesEvents();
                AppLogic.ScreenFactory.NewPackingLinesScreen(PackingLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPackingQuantitiesScreen(int packageNum, List<ItemInPackage> items)
        {
            try
            {
                // The package number and its items belong to the events object; the screen
                // receives only the events.
                PackingQuantitiesEvents = new PackingQuantitiesEvents(packageNum, items);
                AppLogic.ScreenFactory.NewPackingQuantitiesScreen(PackingQuantitiesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }


		#endregion

		#region Picking

        internal static void NewPickingScreen()
        {
            try
            {
                // The picking header screen receives only its events object.
                PickingEvents = new PickingEvents();
                AppLogic.ScreenFactory.NewPickingScreen(PickingEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPickingLinesScreen()
        {
            try
            {
                // The picking lines screen is separate from the three pick screens for normal,
                // batch and serial items.
                PickingLinesEvents = new PickingLinesEvents();
                AppLogic.ScreenFactory.NewPickingLinesScreen(PickingLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPickingLinesPickNormalScreen()
        {
            try
            {
                // The three pick openers take no arguments; the screens rely on the shared pick
                // list selections.
                PickingLinesPickNormalEvents = new PickingLinesPickNormalEvents();
                AppLogic.ScreenFactory.NewPickingLinesPickNormalScreen(PickingLinesPickNormalEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPickingLinesPickBatchScreen()
        {
            try
            {
                PickingLinesPickBatchEvents = new PickingLinesPickBatchEvents();
                AppLogic.ScreenFactory.NewPickingLinesPickBatchScreen(PickingLinesPickBatchEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPickingLinesPickSerialScreen()
        {
            try
            {
                PickingLinesPickSerialEvents = new PickingLinesPickSerialEvents();
                AppLogic.ScreenFactory.NewPickingLinesPickSerialScreen(PickingLinesPickSerialEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPickingTransferTargetSelectionScreen(List<int> pickEntries, Dictionary<string, object> userFields)
        {
            try
            {
                // The pick entries and user fields are handed to the events object that drives the
                // transfer target selection.
                PickingTransferTargetSelectionEvents = new PickingTransferTargetSelectionEvents(pickEntries, userFields);
                AppLogic.ScreenFactory.NewPickingTransferTargetSelectionScreen(PickingTransferTargetSelectionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

		#endregion

		#region PrintLabels

        internal static void NewPrintLocationLabelsScreen()
        {
            try
            {
                // Location labels have their own events property, separate from PrintLabelsEvents.
                PrintLocationLabelsEvents = new PrintLocationLabelsEvents();
                AppLogic.ScreenFactory.NewPrintLocationLabelsScreen(PrintLocationLabelsEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

		#endregion

		#region PrintLabels

        internal static void NewPrintLabelsNormalScreen(string itemCode, string itemName, decimal quantity, string uom)
        {
            try
            {
                PrintLabelsEvents = new PrintLabelsEvents();
                // The three item label openers share PrintLabelsEvents and differ only in the
                // extra batch or serial number argument; all item data goes to the screen, not to
                // the events.
                AppLogic.ScreenFactory.NewPrintLabelsNormalScreen(PrintLabelsEvents, itemCode, itemName, quantity, uom);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPrintLabelsBatchScreen(string itemCode, string itemName, string batchNumber, decimal quantity, string uom)
        {
            try
            {
                PrintLabelsEvents = new PrintLabelsEvents();
                // Same as the normal label screen, with the batch number passed as well.
                AppLogic.ScreenFactory.NewPrintLabelsBatchScreen(PrintLabelsEvents, itemCode, itemName, batchNumber, quantity, uom);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewPrintLabelsSerialScreen(string itemCode, string itemName, string serialNumber, decimal quantity, string uom)
        {
            try
            {
                PrintLabelsEvents = new PrintLabelsEvents();
                // Same as the normal label screen, with the serial number passed as well.
                AppLogic.ScreenFactory.NewPrintLabelsSerialScreen(PrintLabelsEvents, itemCode, itemName, serialNumber, quantity, uom);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
		#endregion

		#region Printer Selection

        internal static void NewPrinterSelectionScreen()
        {
            try
            {
                // The printer selection screen receives only its events object.
                PrinterSelectionEvents = new PrinterSelectionEvents();
                AppLogic.ScreenFactory.NewPrinterSelectionScreen(PrinterSelectionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

		#endregion

		#region Query Stock

        internal static void NewQueryStocksScreen()
        {
            try
            {
                // Stores its events in QueryStockEvents, the property the stock info screen also
                // uses.
                QueryStockEvents = new QueryStocksEvents();
                AppLogic.ScreenFactory.NewQueryStocksScreen(QueryStockEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewQueryStocksBatchScreen(string batchNumber, bool selectionEnabled)
        {
            try
            {
                QueryBatchStocksEvents = new QueryBatchStocksEvents();
                // The batch number and selection flag go to the screen only.
                AppLogic.ScreenFactory.NewQueryStocksBatchScreen(QueryBatchStocksEvents, batchNumber, selectionEnabled);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewQueryStocksSerialScreen(string serialNumber)
        {
            try
            {
                QuerySerialStocksEvents = new QuerySerialStocksEvents();
                // The serial number goes to the screen only.
                AppLogic.ScreenFactory.NewQueryStocksSerialScreen(QuerySerialStocksEvents, serialNumber);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        #region Production Receipt

        internal static void NewReceiptFromProductionScreen()
        {
            try
            {
                // Receipt from production has no lines screen here and its quantity openers take
                // no hasTotalQuantity flag.
                ReceiptFromProductionEvents = new ReceiptFromProductionEvents();
                AppLogic.ScreenFactory.NewReceiptFromProductionScreen(ReceiptFromProductionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReceiptFromProductionQuantitiesNormalScreen()
        {
            try
            {
                ReceiptFromProductionQuantitiesNormalEvents = new ReceiptFromProductionQuantitiesNormalEvents();
                // The quantity openers in this region pass only the events object to the screen.
                AppLogic.ScreenFactory.NewReceiptFromProductionQuantitiesNormalScreen(ReceiptFromProductionQuantitiesNormalEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReceiptFromProductionQuantitiesBatchScreen()
        {
            try
            {
                ReceiptFromProductionQuantitiesBatchEvents = new ReceiptFromProductionQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewReceiptFromProductionQuantitiesBatchScreen(ReceiptFromProductionQuantitiesBatchEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReceiptFromProductionQuantitiesSerialScreen()
        {
            try
            {
                ReceiptFromProductionQuantitiesSerialEvents = new ReceiptFromProductionQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewReceiptFromProductionQuantitiesSerialScreen(ReceiptFromProductionQuantitiesSerialEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        #region Receipt By-products

        internal static void NewReceiptByProductsScreen()
        {
            try
            {
                // Receipt of by-products follows the header, lines and three quantity screens
                // layout.
                ReceiptByProductsEvents = new ReceiptByProductsEvents();
                AppLogic.ScreenFactory.NewReceiptByProductsScreen(ReceiptByProductsEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReceiptByProductsLinesScreen()
        {
            try
            {
                ReceiptByProductsLinesEvents = new ReceiptByProductsLinesEvents();
                AppLogic.ScreenFactory.NewReceiptByProductsLinesScreen(ReceiptByProductsLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReceiptByProductsQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                ReceiptByProductsQuantitiesNormalEvents = new ReceiptByProductsQuantitiesNormalEvents();
                // hasTotalQuantity goes to the screen only.
                AppLogic.ScreenFactory.NewReceiptByProductsQuantitiesNormalScreen(ReceiptByProductsQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReceiptByProductsQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                ReceiptByProductsQuantitiesBatchEvents = new ReceiptByProductsQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewReceiptByProductsQuantitiesBatchScreen(ReceiptByProductsQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReceiptByProductsQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                ReceiptByProductsQuantitiesSerialEvents = new ReceiptByProductsQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewReceiptByProductsQuantitiesSerialScreen(ReceiptByProductsQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        #region Return Components

        internal static void NewReturnComponentsScreen()
        {
            try
            {
                // Return components follows the same layout as issue for production.
                ReturnComponentsEvents = new ReturnComponentsEvents();
                AppLogic.ScreenFactory.NewReturnComponentsScreen(ReturnComponentsEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReturnComponentsLinesScreen()
        {
            try
            {
                ReturnComponentsLinesEvents = new ReturnComponentsLinesEvents();
                AppLogic.ScreenFactory.NewReturnComponentsLinesScreen(ReturnComponentsLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReturnComponentsQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                ReturnComponentsQuantitiesNormalEvents = new ReturnComponentsQuantitiesNormalEvents();
                // hasTotalQuantity goes to the screen only.
                AppLogic.ScreenFactory.NewReturnComponentsQuantitiesNormalScreen(ReturnComponentsQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReturnComponentsQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                ReturnComponentsQuantitiesBatchEvents = new ReturnComponentsQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewReturnComponentsQuantitiesBatchScreen(ReturnComponentsQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReturnComponentsQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                ReturnComponentsQuantitiesSerialEvents = new ReturnComponentsQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewReturnComponentsQuantitiesSerialScreen(ReturnComponentsQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex) {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        #region Sales Issue

        internal static void NewSalesIssueScreen()
        {
            try
            {
                // Sales issue adds a details screen and an AR reserve invoice lines screen to the
                // usual layout.
                SalesIssueEvents = new SalesIssueEvents();
                AppLogic.ScreenFactory.NewSalesIssueScreen(SalesIssueEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesIssueDetailsScreen()
        {
            try
            {
                SalesIssueDetailsEvents = new SalesIssueDetailsEvents();
                // The details screen's events object is created without arguments.
                AppLogic.ScreenFactory.NewSalesIssueDetailsScreen(SalesIssueDetailsEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesIssueLinesScreen()
        {
            try
            {
                SalesIssueLinesEvents = new SalesIssueLinesEvents();
                AppLogic.ScreenFactory.NewSalesIssueLinesScreen(SalesIssueLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesIssueARReserveInvoiceLinesScreen()
        {
            try
            {
                SalesIssueARReserveInvoiceLinesEvents = new SalesIssueARReserveInvoiceLinesEvents();
                // AR reserve invoice lines have their own events property, separate from the sales
                // issue lines.
                AppLogic.ScreenFactory.NewSalesIssueARReserveInvoiceLinesScreen(SalesIssueARReserveInvoiceLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesIssueQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                SalesIssueQuantitiesNormalEvents = new SalesIssueQuantitiesNormalEvents();
                // hasTotalQuantity goes to the screen only.
                AppLogic.ScreenFactory.NewSalesIssueQuantitiesNormalScreen(SalesIssueQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesIssueQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                SalesIssueQuantitiesBatchEvents = new SalesIssueQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewSalesIssueQuantitiesBatchScreen(SalesIssueQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesIssueQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                SalesIssueQuantitiesSerialEvents = new SalesIssueQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewSalesIssueQuantitiesSerialScreen(SalesIssueQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        #region Sales Return
        internal static void NewSalesReturnScreen(SalesReturnType salesReturnType)
        {
            try
            {
                // The return type goes both to the events constructor and to the screen, so the
                // two agree on which kind of return is handled.
                SalesReturnEvents = new SalesReturnEvents(salesReturnType);
                AppLogic.ScreenFactory.NewSalesReturnScreen(SalesReturnEvents, salesReturnType);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesReturnLinesScreen(SalesReturnType salesReturnType)
        {
            try
            {
                SalesReturnLinesEvents = new SalesReturnLinesEvents(salesReturnType);
                AppLogic.ScreenFactory.NewSalesReturnLinesScreen(SalesReturnLinesEvents, salesReturnType);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesReturnQuantitiesNormalScreen(SalesReturnType salesReturnType, bool hasTotalQuantity)
        {
            try
            {
                SalesReturnQuantitiesNormalEvents = new SalesReturnQuantitiesNormalEvents(salesReturnType);
                // The return type goes to the events and the screen, and hasTotalQuantity only to
                // the screen.
                AppLogic.ScreenFactory.NewSalesReturnQuantitiesNormalScreen(SalesReturnQuantitiesNormalEvents, salesReturnType, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesReturnQuantitiesBatchScreen(SalesReturnType salesReturnType, bool hasTotalQuantity)
        {
            try
            {
                SalesReturnQuantitiesBatchEvents = new SalesReturnQuantitiesBatchEvents(salesReturnType);
                AppLogic.ScreenFactory.NewSalesReturnQuantitiesBatchScreen(SalesReturnQuantitiesBatchEvents, salesReturnType, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSalesReturnQuantitiesSerialScreen(SalesReturnType salesReturnType, bool hasTotalQuantity)
        {
            try
            {
                SalesReturnQuantitiesSerialEvents = new SalesReturnQuantitiesSerialEvents(salesReturnType);
                AppLogic.ScreenFactory.NewSalesReturnQuantitiesSerialScreen(SalesReturnQuantitiesSerialEvents, salesReturnType, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        internal static void NewSOTransferScreen()
        {
            try
            {
                SOTransferEvents = new SOTransferEvents();
                // The false flag separates the plain SO transfer from the batch variant, which
                // opens the same screen with true.
                AppLogic.ScreenFactory.NewSOTransferScreen(SOTransferEvents, false);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSOTransferLinesScreen()
        {
            try
            {
                // The plain SO transfer lines screen; the batch variant uses
                // SOBatchTransferLinesEvents.
                SOTransferLinesEvents = new SOTransferLinesEvents();
                AppLogic.ScreenFactory.NewSOTransferLinesScreen(SOTransferLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSOBatchTransferLinesScreen()
        {
            try
            {
                SOBatchTransferLinesEvents = new SOBatchTransferLinesEvents();
                AppLogic.ScreenFactory.NewSOBatchTransferLinesScreen(SOBatchTransferLinesEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSOTransferQuantitiesNormalScreen(bool hasTotalQuantity)
        {
            try
            {
                SOTransferQuantitiesNormalEvents = new SOTransferQuantitiesNormalEvents();
                // hasTotalQuantity goes to the screen only.
                AppLogic.ScreenFactory.NewSOTransferQuantitiesNormalScreen(SOTransferQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSOTransferQuantitiesBatchScreen(bool hasTotalQuantity)
        {
            try
            {
                SOTransferQuantitiesBatchEvents = new SOTransferQuantitiesBatchEvents();
                AppLogic.ScreenFactory.NewSOTransferQuantitiesBatchScreen(SOTransferQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSOTransferQuantitiesSerialScreen(bool hasTotalQuantity)
        {
            try
            {
                SOTransferQuantitiesSerialEvents = new SOTransferQuantitiesSerialEvents();
                AppLogic.ScreenFactory.NewSOTransferQuantitiesSerialScreen(SOTransferQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSOBatchTransferScreen()
        {
            try
            {
                // Reuses SOTransferEvents and the SO transfer screen; only the true flag marks the
                // batch mode.
                SOTransferEvents = new SOTransferEvents();
                AppLogic.ScreenFactory.NewSOTransferScreen(SOTransferEvents, true);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #region Survey
        internal static void NewSurveyScreen()
        {
            try
            {
                // The survey screen receives only its events object.
                SurveyEvents = new SurveyEvents();
                AppLogic.ScreenFactory.NewSurveyScreen(SurveyEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewNewsScreen()
        {
            try
            {
                // The news screen receives only its events object.
                NewsEvents = new NewsEvents();
                AppLogic.ScreenFactory.NewNewsScreen(NewsEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public void RemoveFeedbackMenusFromFavourites()
        {
            try
            {
                // With no logged-in employee, reading EmployeeID throws, and the exception is
                // shown through HandleException.
                using (var service = new LMSServices())
                {
                    // Removes the survey and news buttons from the logged-in employee's
                    // favourites; Me.Employee must be set.
                    service.Services.RemoveFavourites(BLRequestCtx,
                        Me.Employee.EmployeeID,
                        new List<string>() { "ButtonSurvey", "ButtonNews" }
                    );
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public void MarkSurveyCompletedForEmployee()
        {
            try
            {
                using (var service = new LMSServices())
                {
                    // Sent before the local flag changes, so the local state follows the server
                    // only on success.
                    service.Services.MarkSurveyCompletedForEmployee(BLRequestCtx, Me.Employee.EmployeeID);
                }
                // The local flag is set only after the server call succeeds; on failure it stays
                // unchanged.
                Me.Employee.SurveyCompleted = true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        #region StockInfo
        /// <summary>
        /// Creates a new query stock screen with the parameters of the scanned barcode
        /// </summary>
        /// <param name="warehouse">Warehouse</param>
        /// <param name="binLocation">Bin Location</param>
        /// <param name="itemCode">Item Code</param>
        internal static void NewStockInfoScreen(string warehouse, string binLocation, string itemCode, string batch, bool selectionEnabled, bool batchSelectionEnabled)
        {
            try
            {
                // Shares the QueryStockEvents property with the query stocks screen, replacing any
                // events object created there.
                QueryStockEvents = new QueryStocksEvents();
                AppLogic.ScreenFactory.NewStockInfoScreen(QueryStockEvents, warehouse, binLocation, itemCode, batch, selectionEnabled, batchSelectionEnabled);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

        #region Stock Transfer

        internal static void NewTransferStocksScreen()
        {
            try
            {
                // The stock transfer screens in this region each store into their own events
                // property.
                TransferStocksEvents = new TransferStocksEvents();
                AppLogic.ScreenFactory.NewTransferStocksScreen(TransferStocksEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewTransferStocksMassScreen()
        {
            try
            {
                // Mass transfer uses its own events property, separate from single transfers.
                TransferStocksMassEvents = new TransferStocksMassEvents();
                AppLogic.ScreenFactory.NewTransferStocksMassScreen(TransferStocksMassEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewBatchTransferScreen()
        {
            try
            {
                // The batch transfer header screen receives only its events object.
                BatchTransferEvents = new BatchTransferEvents();
                AppLogic.ScreenFactory.NewBatchTransferScreen(BatchTransferEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewBatchTransferDetailsScreen()
        {
            try
            {
                BatchTransferDetailsEvents = new BatchTransferDetailsEvents();
                AppLogic.ScreenFactory.NewBatchTransferDetailsScreen(BatchTransferDetailsEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewSOBatchTransferDetailsScreen()
        {
            try
            {
                // SO batch transfer details use their own events property, separate from the batch
                // transfer details.
                SOBatchTransferDetailsEvents = new SOBatchTransferDetailsEvents();
                AppLogic.ScreenFactory.NewSOBatchTransferDetailsScreen(SOBatchTransferDetailsEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewTransferStocksQuantitiesNormalScreen(bool hasTotalQuantity, VVInventoryTransferType.VVInventoryTransferTypeEnum transferType)
        {
            try
            {
                TransferStocksQuantitiesNormalEvents = new TransferStocksQuantitiesNormalEvents();
                // TransferType is set after construction and before the screen opens, so the
                // screen sees the final type.
                TransferStocksQuantitiesNormalEvents.TransferType = transferType;
                AppLogic.ScreenFactory.NewTransferStocksQuantitiesNormalScreen(TransferStocksQuantitiesNormalEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewTransferStocksQuantitiesBatchScreen(bool hasTotalQuantity, VVInventoryTransferType.VVInventoryTransferTypeEnum transferType)
        {
            try
            {
                TransferStocksQuantitiesBatchEvents = new TransferStocksQuantitiesBatchEvents();
                // As in the normal variant, the transfer type is set before the screen opens.
                TransferStocksQuantitiesBatchEvents.TransferType = transferType;
                AppLogic.ScreenFactory.NewTransferStocksQuantitiesBatchScreen(TransferStocksQuantitiesBatchEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewTransferStocksQuantitiesSerialScreen(bool hasTotalQuantity, VVInventoryTransferType.VVInventoryTransferTypeEnum transferType)
        {
            try
            {
                TransferStocksQuantitiesSerialEvents = new TransferStocksQuantitiesSerialEvents();
                // As in the normal variant, the transfer type is set before the screen opens.
                TransferStocksQuantitiesSerialEvents.TransferType = transferType;
                AppLogic.ScreenFactory.NewTransferStocksQuantitiesSerialScreen(TransferStocksQuantitiesSerialEvents, hasTotalQuantity);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewTransferStockRequestScreen()
        {
            try
            {
                TransferStockRequestEvents = new TransferStockRequestEvents();
                // Stock transfer requests, incoming recommendations and replenishment
                // recommendations share these events and this screen; only TransferType tells them
                // apart.
                TransferStockRequestEvents.TransferType = VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard;
                AppLogic.ScreenFactory.NewTransferStockRequestScreen(TransferStockRequestEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewTransferStockRequestLineScreen()
        {
            try
            {
                TransferStockRequestLineEvents = new TransferStockRequestLineEvents();
                // The line screens use the same three types as the header screens: Standard here,
                // and IncomingRecommendation and ReplenishmentRecommendation in the methods below.
                TransferStockRequestLineEvents.TransferType = VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard;
                AppLogic.ScreenFactory.NewTransferStockRequestLineScreen(TransferStockRequestLineEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewIncomingRecommendationScreen()
        {
            try
            {
                TransferStockRequestEvents = new TransferStockRequestEvents();
                // This is the same screen as the transfer request, with the
                // incoming-recommendation type.
                TransferStockRequestEvents.TransferType = VVInventoryTransferType.VVInventoryTransferTypeEnum.IncomingRecommendation;
                AppLogic.ScreenFactory.NewTransferStockRequestScreen(TransferStockRequestEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewIncomingRecommendationLineScreen()
        {
            try
            {
                TransferStockRequestLineEvents = new TransferStockRequestLineEvents();
                // Matches the incoming recommendation header by type.
                TransferStockRequestLineEvents.TransferType = VVInventoryTransferType.VVInventoryTransferTypeEnum.IncomingRecommendation;
                AppLogic.ScreenFactory.NewTransferStockRequestLineScreen(TransferStockRequestLineEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReplenishmentRecommendationScreen()
        {
            try
            {
                TransferStockRequestEvents = new TransferStockRequestEvents();
                // This is the same screen as the transfer request, with the
                // replenishment-recommendation type.
                TransferStockRequestEvents.TransferType = VVInventoryTransferType.VVInventoryTransferTypeEnum.ReplenishmentRecommendation;
                AppLogic.ScreenFactory.NewTransferStockRequestScreen(TransferStockRequestEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewReplenishmentRecommendationLineScreen()
        {
            try
            {
                TransferStockRequestLineEvents = new TransferStockRequestLineEvents();
                // Matches the replenishment recommendation header by type.
                TransferStockRequestLineEvents.TransferType = VVInventoryTransferType.VVInventoryTransferTypeEnum.ReplenishmentRecommendation;
                AppLogic.ScreenFactory.NewTransferStockRequestLineScreen(TransferStockRequestLineEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        #endregion

        internal static void NewUoMSelectionScreen()
        {
            try
            {
                // The unit of measure selection screen receives only its events object.
                UoMSelectionEvents = new UoMSelectionEvents();
                AppLogic.ScreenFactory.NewUoMSelectionScreen(UoMSelectionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        internal static void NewWarehouseSelectionScreen(bool isTargetWarehouse, bool onlyNonBinManaged)
        {
            try
            {
                WarehouseSelectionEvents = new WarehouseSelectionEvents();
                // Both flags go to the screen only.
                AppLogic.ScreenFactory.NewWarehouseSelectionScreen(WarehouseSelectionEvents, isTargetWarehouse, onlyNonBinManaged);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Creates a new chooose from list screen, based on the valid values of the fuzzy text box provided
        /// </summary>
        /// <param name="textbox">Focused Element in Screen</param>
        public static void NewGenericSelectionScreen(ScanControls.Controls.IChooseFromListControl textbox)
        {
            // If textbox is null, the exception is thrown before GenericSelectionEvents is
            // replaced, so the previous events object stays stored and the error is shown.
            try
            {
                // The list shows the values selectable in the focused control. The control's name
                // is stored so the chosen value can be matched back to that control.
                GenericSelectionEvents = new GenericSelectionEvents(textbox.SelectableValues);
                GenericSelectedItemControlName = textbox.NameOfControl;
                AppLogic.ScreenFactory.NewGenericSelectionScreen(GenericSelectionEvents);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #endregion

        #region ICustomServiceFunctions

        /// <summary>
        /// Explicit interface implementation, so it can be called only through
        /// ICustomServiceFunctions, for example by the CustomizationManager.
        /// </summary>
        UserQueryResults ICustomServiceFunctions.ExecuteUserQuery(UserQueryRequest uqparams)
        {
            // Stays null only if the service call itself returns null, since an exception leaves
            // the method instead.
            UserQueryResults uqResults = null;
            using (var service = new LMSServices())
            {
               // Exceptions from the query propagate to the customization caller.
               uqResults = service.Services.ExecuteUserQuery(BLRequestCtx, uqparams);
            }
            return uqResults;
        }

        /// <summary>
        /// Also an explicit implementation, reachable only through the interface.
        /// </summary>
        CustomizationData ICustomServiceFunctions.GetCustomizationDataFromServer()
        {
            CustomizationData customData = null;
            using (var service = new LMSServices())
            {
                // Requests customization data with DateTime.MinValue and true as arguments;
                // exceptions reach the caller.
                customData = service.Services.GetCustomizationData(BLRequestCtx, DateTime.MinValue, true);
            }
            return customData;
        }

        #endregion

        #region ICustomServicePrinting

        /// <summary>
        /// Public, unlike the ICustomServiceFunctions members, so it can be called directly on the
        /// instance as well as through ICustomServicePrinting.
        /// </summary>
        public UserPrintingResults UserPrinting(UserPrintingRequest printData)
        {
            UserPrintingResults printResults = null;
            using (var service = new LMSServices())
            {
                // Exceptions from printing propagate to the caller.
                printResults = service.Services.UserPrinting(BLRequestCtx, printData);
            }
            return printResults;
        }

        #endregion
        
        #region IBLServerNotification Members

        /// <summary>
        /// Only stores the value in the static field.
        /// </summary>
        public static void SetDeviceID(string deviceID)
        {
            DeviceID = deviceID;
        }

        public static void SetprocessID(string processID)
        {
            ProcessID = processID;
        }

        public static void SetProcessUser(string processUser)
        {
            ProcessUser = processUser;
        }

        /// <summary>
        /// Assigning null turns off every diagnostic line in this class, since each write first
        /// checks that the delegate is not null.
        /// </summary>
        public static void SetDiagnosticLoggerMethod(Action<string> logger)
        {
            LMSClient.TheDiagnosticLoggerMethod = logger;
        }

        /// <summary>
        /// Uses BLRequestCtx, so Connect must have built the request context first.
        /// </summary>
        public static bool SendDiagnosticLog(DiagnosticLogRequest logRequest)
        {
            // Stays false only if the service returns false, since an exception leaves the method.
            bool result = false;
            // Exceptions from the log call are not caught here.
            using (var service = new LMSServices())
            {
                result = service.Services.WriteDiagnosticLog(AppLogic.BLRequestCtx, logRequest);
            }
            return result;
        }

        internal static void EnableDiagnosticLogging(bool enable, int employeeID)
        {
            // Called with true by Connect for device-level logging with employee ID 0; disabling
            // writes no line.
            DiagnosticLoggingEnabled = enable;
            // The static flag, the client library flag and the screen factory are kept in step.
            LMSClient.DiagnosticLoggingEnabled = enable;
            AppLogic.ScreenFactory.DiagnosticLoggingEnable(enable);
            // The start line is written only when enabling and only when a logger delegate is
            // registered.
            if (enable && (LMSClient.TheDiagnosticLoggerMethod != null))
            {
                LMSClient.TheDiagnosticLoggerMethod(string.Format("---- Logging started - EmpID {0}----", employeeID));
            }
        }

        #endregion

        public void Quit()
        {
            // Uses its own short-lived service connection and needs BLRequestCtx from Connect.
            using (var service = new LMSServices())
            {
                // No exception handling here; a failed Quit call propagates.
                service.Services.Quit(AppLogic.BLRequestCtx);
            }
        }

        public Stream GetStreamFromServer(string databaseName, string fileName)
        {
            try
            {
                using (var service = new LMSServices())
                {
                    // The database name and file name are passed to the service as given.
                    List<byte> fileContent = service.Services.GetFileContent(AppLogic.BLRequestCtx, databaseName, fileName);
                    // An empty file content gives null. Any exception also gives null, so callers
                    // cannot tell a missing file from a failed call.
                    if (fileContent.Count == 0)
                    {
                        // A file with no bytes is treated like a missing one.
                        return null;
                    }
                    // The bytes are copied into a new memory stream, so the stream remains usable
                    // after the service is disposed.
                    return new MemoryStream(fileContent.ToArray());
                }
            }
            catch (Exception)
            {
                // All exceptions are swallowed without a message, unlike most methods here, which
                // use HandleException.
                return null;
            }
        }
        /// <summary>
        /// A public static field, not a property, that starts as null and is not assigned in this
        /// class.
        /// </summary>
        public static string MissingSoundFileMessage;
    }

}
