/*
 * The plainest transfer quantity variant. It has a BinStockTransferNormal list, location fill and
 * validation without a batch or serial number, a display of item code and name, and quantity and
 * uom setters. It declares no clear method of its own beyond the base.
 */
using AppLogicBaseCustomization;
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ITransferStocksQuantitiesNormalScreen : ITransferStocksQuantitiesBaseScreen, ILMSScreen, IMScreenCustomizationServices
    {
        void FillDataRepeater(List<BinStockTransferNormal> selectedBinStockTransfersNormal);

        void FillAndValidateLocations(string fromLocationCode, string toLocationCode);

        void SetDisplayData(string itemCode, string itemName);

        void SetQuantity(decimal quantity);

        void SetUoMText(string uomName);

        #region Focus Methods
        void FocusOnQuantity();
        #endregion
    }
}
