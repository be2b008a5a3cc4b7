namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// What a scanned bar code was decoded as (EventsBase.DecodeBarCode): not a bar code of the
    /// configured form, a plain item code, or a GS1-128 code whose fields give item, batch,
    /// serial, quantity and dates.
    /// </summary>
    public class VVBarCodeType
    {
        public enum VVBarCodeTypeEnum
        {
            BarCodeTypeNotUsed = 0,
            BarCodeTypeItemCode = 1,
            BarCodeTypeBatchBarCode = 2,
        }
    }
}
