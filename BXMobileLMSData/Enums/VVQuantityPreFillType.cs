namespace BXMobileLMSData.Enums
{
    /// <summary>
    /// How a quantity field is filled in before the user types: not at all, with one, or with the
    /// quantity still open on the line. Names after the first of a line are other spellings the
    /// callers use for the same setting.
    /// </summary>
    public class VVQuantityPreFillType
    {
        public enum VVQuantityPreFillTypeEnum
        {
            None = 0, NONE = None, NoPreFill = None, DoNotFill = None, DoNotAutomaticallyFill = None, VVQuantityPreFillTypeNone = None,
                VVQuantityPreFillTypeEnum_None = None, VVQuantityPreFillTypeEnum_No = None, zero = None,
            One = 1, ONE = One, one = One, OneItem = One, OneOption = One, OneValue = One, PreFillWith1 = One, AutomaticallyByOne = One,
                VVQuantityPreFillType1Qty = One, VVQuantityPreFillTypeSingles = One, VVQuantityPreFillTypeEnum_ByOne = One,
                VVQuantityPreFillTypeEnum_One = One, AFixedQuantity = One, FillWithFixedValue = One, FillWithMinimum = One, ConstantOne = One,
            RemainingQuantity = 2, Remaining = RemainingQuantity, RemainingQty = RemainingQuantity, RemainingOpenQty = RemainingQuantity,
                OpenQuantity = RemainingQuantity, AllOpenQty = RemainingQuantity, MaxOpenQty = RemainingQuantity, BALANCE = RemainingQuantity,
                MissingQuantity = RemainingQuantity, FillDifference = RemainingQuantity, DoNotExceedQty = RemainingQuantity,
                FillInWithRemainingQty = RemainingQuantity, FillWithRemainingQuantity = RemainingQuantity, lineQuantity = RemainingQuantity,
                PrefillQuantityToCompleteLine = RemainingQuantity, AutomaticallyByLeftToIssue = RemainingQuantity,
                VVQuantityPreFillTypeFull = RemainingQuantity, VVQuantityPreFillTypeTotalQty = RemainingQuantity,
                VVQuantityPreFillTypeEnum_ToRemainingOpenQuantity = RemainingQuantity, VVQuantityPreFillTypeEnum_Command = RemainingQuantity,
                AvailableStock = RemainingQuantity,
        }
    }
}
