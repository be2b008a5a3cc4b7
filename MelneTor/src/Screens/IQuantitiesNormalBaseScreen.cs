/*
 * Defines the quantities entry screen shared by flows for items with neither batch nor serial
 * numbers. It lists bin stocks, shows a total, and has bin and quantity fields. The production
 * receipt, sales issue and sales return variants extend it.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IQuantitiesNormalBaseScreen : ILMSScreen, IMScreenCustomizationServices
    {
        bool HasTotalQuantity { get; }

        void FillDataRepeater(List<BinLocationStockNormal> binLocationStocksNormal);
        /// <summary>
        /// Same four arguments as the batch base version: total, selected bin quantity, multiplier
        /// and unit.
        /// </summary>
        void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom);
        void FillAndValidateBinLocation(string binLocationCode);
        void ClearBinLocation();
        void FocusOnQuantity();
        void FocusOnBinLocation();
        void SetOKButtonText(string text);
        void SetItem(string item);
        void SetBinLocation(string binLocation);
        void SetUoMText(string uom);
        /// <summary>
        /// Takes a string, like SetUoMText just above.
        /// </summary>
        void SetQuantity(string quantity);

        void DisableBinLocation(string text);
        void EnableBinLocation();
    }
}
