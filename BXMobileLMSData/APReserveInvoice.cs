/*
 * Adds no members, so an AP reserve invoice holds only what PurchaseDocumentBase defines.
 */
namespace BXMobileLMSData
{
    public class APReserveInvoice : PurchaseDocumentBase
    {
    }
}
