/*
 * Adds no members to PurchaseDocumentLineBase; it only gives reserve invoice lines their own type.
 */
namespace BXMobileLMSData
{
    public class APReserveInvoiceLine : PurchaseDocumentLineBase
    {
    }
}
