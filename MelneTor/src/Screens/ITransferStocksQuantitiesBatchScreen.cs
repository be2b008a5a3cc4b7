/*
 * Batch variant of the transfer quantity screen. It has a BinStockTransferBatch list, a batch
 * number field that can be set, cleared, focused and marked as recommended, and quantity and uom
 * setters.
 */
using AppLogicBaseCustomization;
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ITransferStocksQuantitiesBatchScreen : ITransferStocksQuantitiesBaseScreen, ILMSScreen, IMScreenCustomizationServices
    {
        void FillDataRepeater(List<BinStockTransferBatch> selectedBinStockTransfersBatch);

        /// <summary>
        /// Unlike the Normal and Serial variants, location validation here also takes the batch
        /// number.
        /// </summary>
        void FillAndValidateLocations(string fromLocationCode, string toLocationCode, string batchNumber);

        void SetDisplayData(string itemCode, string itemName, string uniqueBatchNumber);

        void SetQuantity(decimal quantity);

        void SetUoMText(string uomName);

        #region Menu Methods
        void ClearBatchNumber();
        #endregion

        #region Focus Methods
        void FocusOnBatchNumber();

        void FocusOnQuantity();
        #endregion

        void SetBatchNumber(string batchNumber, bool isRecommended);
    }
}
