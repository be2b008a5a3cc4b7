/*
 * Holds two location texts, from and to, each with clear, focus, set and get calls, plus a list of
 * BinLocationStock rows that can be filled or cleared. The getters return the location texts as
 * strings.
 */
using AppLogicBaseCustomization;
using System.Collections.Generic;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface ITransferStocksMassScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void ClearWHBinLocationFrom();

        void FocusOnWHBinLocationFrom();

        void SetWHBinLocationFrom(string locationText);

        string GetWHBinLocationFrom();

        void ClearWHBinLocationTo();

        void FocusOnWHBinLocationTo();

        void SetWHBinLocationTo(string locationText);

        string GetWHBinLocationTo();

        void ClearDataRepeater();

        void FillDataRepeater(List<BinLocationStock> binStocks);

    }
}
