/*
 * Adds no members to PurchaseDocumentLineBase; it only gives purchase order lines their own type.
 */
namespace BXMobileLMSData
{
    public class PurchaseOrderLine : PurchaseDocumentLineBase
    {
    }
}
