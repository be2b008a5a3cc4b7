namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// What a scanned bar code was decoded as (EventsBase.DecodeBarCode): not a bar code of the
    /// configured form, a plain item code, or a GS1-128 code whose fields give item, batch,
    /// serial, quantity and dates. Names after the first of a line are other spellings the
    /// callers use for the same type.
    /// </summary>
    public class VVBarCodeType
    {
        public enum VVBarCodeTypeEnum
        {
            BarCodeTypeNotUsed = 0,
            BarCodeTypeItemCode = 1,
            BarCodeTypeBatchBarCode = 2, GS1128 = BarCodeTypeBatchBarCode, GS1_128 = BarCodeTypeBatchBarCode, GS1 = BarCodeTypeBatchBarCode,
                BarCodeTypeGS1_128 = BarCodeTypeBatchBarCode, VVBarCodeTypeGS1128 = BarCodeTypeBatchBarCode,
                VVBarCodeTypeGS1_128 = BarCodeTypeBatchBarCode, eIBarCodeGS1128 = BarCodeTypeBatchBarCode, Ean128 = BarCodeTypeBatchBarCode,
                VVBarCodeTypeEan128 = BarCodeTypeBatchBarCode, VVBarCodeTypeEnumEAN128 = BarCodeTypeBatchBarCode,
                BarCode128 = BarCodeTypeBatchBarCode, Batch = BarCodeTypeBatchBarCode, BatchSerial = BarCodeTypeBatchBarCode,
                VVBarCodeTypeEnum_BatchCode = BarCodeTypeBatchBarCode, VVBarCodeTypeSerial = BarCodeTypeBatchBarCode,
                ItemNumberAndSerialNumber = BarCodeTypeBatchBarCode, item_and_batch = BarCodeTypeBatchBarCode,
                Item = BarCodeTypeBatchBarCode, ItemCode = BarCodeTypeBatchBarCode, VV_BARCODE_ITEM_CODE = BarCodeTypeBatchBarCode,
                ItemCode128Type = BarCodeTypeBatchBarCode, EAN13 = BarCodeTypeBatchBarCode, VVBarCodeTypeEAN13 = BarCodeTypeBatchBarCode,
                VVBarCodeTypeCompleteItem = BarCodeTypeBatchBarCode, ItemsGroupBarCode = BarCodeTypeBatchBarCode,
                vvbtItemDescriptionBarCode = BarCodeTypeBatchBarCode, vvbtBobCards = BarCodeTypeBatchBarCode,
                amiBBBCStockRecord = BarCodeTypeBatchBarCode, VVBarCodeTypeEnum_PalletLabel = BarCodeTypeBatchBarCode,
                VVBarCodeType_Package = BarCodeTypeBatchBarCode, Collective = BarCodeTypeBatchBarCode, Composite = BarCodeTypeBatchBarCode,
                Mixed = BarCodeTypeBatchBarCode, Document = BarCodeTypeBatchBarCode, LOTCode = BarCodeTypeBatchBarCode,
                IDAndNum = BarCodeTypeBatchBarCode, TraceCode = BarCodeTypeBatchBarCode, position = BarCodeTypeBatchBarCode,
                BarCode = BarCodeTypeBatchBarCode, Production = BarCodeTypeBatchBarCode, Full = BarCodeTypeBatchBarCode,
                Bin = BarCodeTypeBatchBarCode, AuthorizationLoginBarCode = BarCodeTypeBatchBarCode, CatchWeight = BarCodeTypeBatchBarCode,
        }
    }
}
