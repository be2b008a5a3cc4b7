/*
 * Paged screen contract, through IPageableScreen, for a list of StockTransfer requests, with from
 * and to warehouse texts, a request number field, and a post button that can be hidden or shown.
 */
using AppLogicBaseCustomization;
using System.Collections.Generic;
using BXMobileLMSData;
        
namespace MelneTor.Screens
{
    public interface ITransferStockRequestScreen : ILMSScreen, IMScreenCustomizationServices, IPageableScreen
    {
        void FillDataRepeater(List<StockTransfer> stockTransferRequests);

        void FocusDataRepeater(int index);


        void SetWarehouseFromText(string warehouseText);

        void SetWarehouseToText(string warehouseText);


        void ClearRequestNumber();

        void ClearWarehouseFrom();

        void ClearWarehouseTo();

        void FocusOnRequestNumber();

        void HidePostButton();

        void ShowPostButton();

        /// <summary>
        /// Takes the caption in its final form, unlike text that goes through the factory's
        /// TranslateText.
        /// </summary>
        void SetCaptionWithoutTranslation(string caption);
    }
}
