/*
 * Carries the company-wide settings for the mobile client as plain properties with no logic:
 * server time and timeouts, display limits, bar code settings, a quantity pre-fill choice per
 * flow, feature switches and a few links. Nothing here is validated. Any field the service leaves
 * unfilled keeps its C# default, which is false for flags, 0 for numbers, null for strings and
 * DateTime.MinValue for ServerTime.
 */
using System;
using BXMobileLMSData.Enums;

namespace BXMobileLMSData
{
    /// <summary>
    /// Settings of the mobile client that the service keeps for the company (GetConfiguration).
    /// </summary>
    public class Configuration
    {
        public DateTime ServerTime { get; set; }
        /// <summary>Idle seconds before the user is logged out; 0 or less turns it off.</summary>
        public int TimeoutInterval { get; set; }
        public int MessageTimeout { get; set; }
        /// <summary>
        /// A 0 here can mean either that the service sent 0 or that the value was never filled; the
        /// class does not tell the two apart.
        /// </summary>
        public int MaxNumberOfDocumentsToDisplay { get; set; }
        public int DecimalPlacesQuantities { get; set; }
        /// <summary>Largest photo to attach, in MB.</summary>
        public int AttachmentMaximumFileSize { get; set; }

        /// <summary>
        /// The bar code settings are stored as raw strings and an enum, and this class does no
        /// parsing with them.
        /// </summary>
        public string BarCodePrefix { get; set; }
        public string BarCodeSuffix { get; set; }
        public string GS1128Separator { get; set; }
        public VVCodeIDType.VVCodeIDTypeEnum CodeIDType { get; set; }

        /// <summary>
        /// Each flow that pre-fills quantities has its own VVQuantityPreFillType setting, so
        /// changing one flow leaves the other five as they are. All six default to the enum's value
        /// 0.
        /// </summary>
        public VVQuantityPreFillType.VVQuantityPreFillTypeEnum PrefillQtyForGoodsReceiptPO { get; set; }
        public VVQuantityPreFillType.VVQuantityPreFillTypeEnum PrefillQtyForIssueForProduction { get; set; }
        public VVQuantityPreFillType.VVQuantityPreFillTypeEnum PrefillQtyForReceiptFromProduction { get; set; }
        public VVQuantityPreFillType.VVQuantityPreFillTypeEnum PrefillQtyForReturnComponents { get; set; }
        public VVQuantityPreFillType.VVQuantityPreFillTypeEnum PrefillQtyForTransferRequest { get; set; }
        public VVQuantityPreFillType.VVQuantityPreFillTypeEnum PrefillQtyForPicking { get; set; }
        /// <summary>
        /// These two flags are separate from the pre-fill enums above, and each defaults to false.
        /// </summary>
        public bool PrefillUniqueBatchesForIssues { get; set; }
        public bool PrefillUniqueBatchesForStockCounting { get; set; }

        /// <summary>
        /// Each feature switch defaults to false, so a Configuration that was created but never
        /// filled turns every feature off.
        /// </summary>
        public bool AllowDifferentTargetBinLocationThanSTDraft { get; set; }
        public bool AllowIssuingMoreItemsForProductionThanPlanned { get; set; }
        public bool AllowSelectingFindStocksBatch { get; set; }
        public bool AllowSelectingFindStocksLocation { get; set; }
        public bool CompletedInventoryTransferRequestLinesLast { get; set; }
        public bool CreditNoteDocLocationMustBeTheSame { get; set; }
        public bool SalesReturnDocLocationMustBeTheSame { get; set; }
        public bool DetailedMobileLog { get; set; }
        public bool DiagnosticLogEnableDevice { get; set; }
        public bool DontCloseScreenAfterPickingDelivery { get; set; }
        public bool DontCloseScreensWithCompletedQty { get; set; }
        public bool FolioNumberingEnabled { get; set; }
        public bool GoodsReceiptPOQuickRefreshMode { get; set; }
        public bool PickListLinesQuickRefreshMode { get; set; }
        public bool GuidedQuickCounting { get; set; }
        public bool RestrictedZoneHandlingInQuickCounting { get; set; }
        public bool InventoryCountingAutoBookUnit { get; set; }
        public bool ShowStockCountingDataOnScanners { get; set; }
        public bool KeepFocusOnPreparedLine { get; set; }
        public bool MultiItemStockTransfersEnabled { get; set; }
        public bool StickyDestinationLocationForTransfers { get; set; }
        public bool OptimizedSerialHandling { get; set; }
        public bool PostQuantityWhenScanningBarCode { get; set; }
        public bool SalesOrderScanItemCode { get; set; }
        public bool PickingScanItemCode { get; set; }
        public bool PickingAllowAllocationChange { get; set; }
        public bool PickingForceAllocatedBins { get; set; }
        public bool PickingForceAllocatedBatches { get; set; }
        public bool PickingForceAllocatedSerials { get; set; }
        public bool PickingRealTime { get; set; }
        public bool PickListReleaseOnTimeout { get; set; }
        public bool SequentialPickingEnabled { get; set; }
        public bool SpeedPickingEnabled { get; set; }
        public bool StreamlinedPickingEnabled { get; set; }
        public bool TransactionSeparationForProductionIssue { get; set; }
        public bool TransactionSeparationForProductionReceipt { get; set; }
        public bool UsabilityImprovementProgram { get; set; }
        public bool UseButtonsOnMainMenu { get; set; }

        /// <summary>
        /// The links are plain strings. Nothing here checks their format, and each one stays null
        /// when it is not sent.
        /// </summary>
        public string FeedbackSurveyURL { get; set; }
        public string ProductNewsURL { get; set; }
        public string ProductRoadmapURL { get; set; }
        public string ReleaseNotesURL { get; set; }
    }
}
