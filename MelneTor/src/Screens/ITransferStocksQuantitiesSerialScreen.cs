/*
 * Serial variant of the transfer quantity screen. It has a BinStockTransferSerial list and a
 * serial number field that can be set, cleared, focused or hidden.
 */
using AppLogicBaseCustomization;
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ITransferStocksQuantitiesSerialScreen : ITransferStocksQuantitiesBaseScreen, ILMSScreen, IMScreenCustomizationServices
    {
        void FillDataRepeater(List<BinStockTransferSerial> selectedBinStockTransfersSerial);

        void FillAndValidateLocations(string fromLocationCode, string toLocationCode);

        void SetDisplayData(string itemCode, string itemName);

        void SetSerialNumber(string serialNumber);

        #region Menu Methods
        void ClearSerialNumber();
        #endregion

        #region Focus Methods
        void FocusOnSerialNumber();
        #endregion

        void HideSerialField();

        /// <summary>
        /// Returns the quantity as raw text rather than a decimal, so any parsing is left to the
        /// caller.
        /// </summary>
        string GetTextQuantity();

        void ClearQuantityField();
    }
}
