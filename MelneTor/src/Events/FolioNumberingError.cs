/*
 * Lists the folio numbering fields a check can flag, plus a no-error value.
 */
namespace MelneTor.Events
{
    public enum FolioNumberingError
    {
        POI,
        FolioNumberFrom,
        FolioNumberTo,
        NoError
    }
}
