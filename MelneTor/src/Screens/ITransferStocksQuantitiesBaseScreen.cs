/*
 * Base contract that the Normal, Batch and Serial transfer quantity screens extend. It has
 * read-only flags for total quantity and for whether each location field is enabled, plus fill,
 * clear, focus, set and enable or disable calls for both bin locations.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ITransferStocksQuantitiesBaseScreen : ILMSScreen, IMScreenCustomizationServices
    {
        #region Properties
        bool HasTotalQuantity { get; }

        bool IsFromLocationEnabled { get; }

        bool IsToLocationEnabled { get; }
        #endregion

        void FillAndDisableFromLocation(string binLocationFrom);

        /// <summary>
        /// Takes four values in one call: the total quantity, the quantity in the selected bin, a
        /// multiplier and a uom string.
        /// </summary>
        void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom);

        #region Menu Methods
        void ClearFromLocation();

        void ClearToLocation();
        #endregion

        #region Focus Methods
        void FocusOnFromLocation();

        void FocusOnToLocation();
        #endregion

        void SetFromBinLocation(string binLocation, bool isRecommended);

        void SetToBinLocation(string binLocation, bool isRecommended);

        void DisableBinLocationFrom(string text);

        void EnableBinLocationFrom();

        void DisableBinLocationTo(string text);

        void EnableBinLocationTo();
    }
}
