/*
 * Defines the item label printing screen. The read-only properties give back the item, batch,
 * serial and quantity for the label, and the Fill calls load quantity, unit and printer.
 */
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace MelneTor.Screens
{
    public interface IPrintLabelsScreen : ILMSScreen, IMScreenCustomizationServices
    {
        /// <summary>
        /// These are getters only. Callers read these values and cannot set them through this
        /// interface.
        /// </summary>
        string ItemCode { get; }
        string BatchNumber { get; }
        string SerialNumber { get; }
        decimal Quantity { get; }

        void FocusOnCopies();
        void Reload(ItemType itemType, string itemName);
        void FillQuantity(decimal quantity, string uom);
        void FillUoM(string uom);
        void FillPrinter(Printer printer);
    }
}
