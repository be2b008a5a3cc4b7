/*
 * Fills a list of Warehouse entries and tries to focus one. Its two read-only flags match the
 * arguments of the factory's NewWarehouseSelectionScreen.
 */
using AppLogicBaseCustomization;

using BXMobileLMSData;
using System.Collections.Generic;

namespace MelneTor.Screens
{
    public interface IWarehouseSelectionScreen : ILMSScreen, IMScreenCustomizationServices
    {
        bool IsTargetWarehouse { get; }
        bool OnlyNonBinManaged { get; }

        void FillWarehouses(List<Warehouse> warehouses);

        void TryFocusOnWarehouse(Warehouse warehouse);
    }
}
