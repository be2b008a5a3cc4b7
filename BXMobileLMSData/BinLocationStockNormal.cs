/*
 * Models a bin stock row for an item with neither batches nor serials; it adds no members.
 */
namespace BXMobileLMSData
{
    public class BinLocationStockNormal : BinLocationStock
    {
    }
}
