/*
 * Drives a folio numbering screen that edits a shared transaction-parameters object and turns it
 * into a prepared transaction head. SetMobileTransactionParameters must run before OnActivate or
 * any handler, since each of them dereferences that object. OnActivate fills the screen from the
 * object, and the TextBoxValidating handlers write parsed input back into it. OnUpdate_Pressed
 * rechecks all three values, asks LMSServices to prepare the head, and copies the head code and
 * values into AppLogic according to the document type. Validation failures clear the field, move
 * focus to it and show a translated error.
 */
using System;

namespace MelneTor.Events
{
    public class FolioNumberingEvents : EventsBase
    {
        /// <summary>
        /// Held by reference from SetMobileTransactionParameters, so every change made here is also
        /// seen by whoever passed the object in.
        /// </summary>
        private BXMobileLMSData.MobileTransactionParameters _transactionParameters;

        /// <summary>
        /// Hides the base Screen with a typed view; the cast throws InvalidCastException if the
        /// base screen does not implement IFolioNumberingScreen.
        /// </summary>
        protected new Screens.IFolioNumberingScreen Screen
        {
            get { return (Screens.IFolioNumberingScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public override void OnActivate()
        {
            base.OnActivate();

            // Empty POI and unset folio numbers (zero or the int.MinValue marker used below) leave
            // their fields blank.
            if (!string.IsNullOrEmpty(_transactionParameters.POI))
            {
                Screen.SetPOI(_transactionParameters.POI);
            }
            if (_transactionParameters.FolioNumberFrom > 0)
            {
                Screen.SetFolioNumberFrom(_transactionParameters.FolioNumberFrom.ToString());
            }
            if (_transactionParameters.FolioNumberTo > 0)
            {
                Screen.SetFolioNumberTo(_transactionParameters.FolioNumberTo.ToString());
            }
        }

        public void OnUpdate_Pressed()
        {
            // Only the three listed results stop the update; any other result falls through to the
            // service call.
            switch (FieldValidation.CheckFolioNumbering(_transactionParameters.POI,_transactionParameters.FolioNumberFrom,_transactionParameters.FolioNumberTo))
            {
                case FolioNumberingError.POI:
                    ResetAndShowPOINumber();
                    return;
                case FolioNumberingError.FolioNumberFrom:
                    ResetAndShowFolioNumberFromError();
                    return;
                case FolioNumberingError.FolioNumberTo:
                    ResetAndShowFolioNumberToError();
                    return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
	            {
                    // Unset values are normalised before the call: an empty POI becomes null and a
                    // zero folio number becomes int.MinValue, so the service and AppLogic receive
                    // the same markers that the validating handlers use.
                    if (string.IsNullOrEmpty(_transactionParameters.POI)) 
                        _transactionParameters.POI = null;

                    if (_transactionParameters.FolioNumberFrom == 0) 
                        _transactionParameters.FolioNumberFrom = int.MinValue;

                    if (_transactionParameters.FolioNumberTo == 0) 
                        _transactionParameters.FolioNumberTo = int.MinValue;

                    String sHeadCode = lmsServices.Services.PrepareMobileTransactionHead(AppLogic.BLRequestCtx, _transactionParameters);

                    // Returning here still runs the finally block, so the cursor is reset, but the
                    // screen stays open for another try.
                    if (string.IsNullOrEmpty(sHeadCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                        return;
                    }
                    else
                    {
                        // Save the POI/POD Number/Range
                        switch (_transactionParameters.DocType)
                        {
                            case BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO:
                                // Save in AppLogic.SelectedGoodsReceiptPO
                                AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = sHeadCode;
                                AppLogic.SelectedGoodsReceiptPO.POI = _transactionParameters.POI;
                                AppLogic.SelectedGoodsReceiptPO.FolioNumberFrom = _transactionParameters.FolioNumberFrom;
                                AppLogic.SelectedGoodsReceiptPO.FolioNumberTo = _transactionParameters.FolioNumberTo;
                                break;
                            case BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.SalesReturn:
                                AppLogic.Me.SelectedDelivery.SalesReturnPOI = _transactionParameters.POI;
                                AppLogic.Me.SelectedDelivery.SalesReturnFolioNumberFrom = _transactionParameters.FolioNumberFrom;
                                AppLogic.Me.SelectedDelivery.SalesReturnFolioNumberTo = _transactionParameters.FolioNumberTo;
                                break;
                            default:
                                // Thrown inside the try, so it goes to AppLogic.HandleException
                                // and the screen is not closed.
                                throw new Exception("Unknown head code type.");
                        }
                    }
	            }

                Screen.CloseScreen();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }


        public void OnBack_Pressed()
        {
            Screen.CloseScreen();
        }

        public void POINumber_TextBoxValidating(string text)
        {
            // Validate the POI
            if (text.Length == 0)
            {
                // Clearing the box removes the POI rather than storing an empty string.
                _transactionParameters.POI = null;
            }
            else
            {
                if (FieldValidation.POINumber_IsValid(text))
                {
                    // The trimmed text is stored, but the untrimmed text is what gets validated.
                    _transactionParameters.POI = text.Trim();
                }
                else
                {
                    ResetAndShowPOINumber();
                }
            }
        }

        private void ResetAndShowPOINumber()
        {
            Screen.SetPOI(string.Empty);
            Screen.FocusOnPOI();
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PoiCodeMustBeAPositiveNumberUpToFiveDigits"));
        }

        public void FolioNumberTo_TextBoxValidating(string text)
        {
            //validate to value
            if (text.Length == 0)
            {
                _transactionParameters.FolioNumberTo = int.MinValue;
            }
            else
            {
                // The validator returns the parsed number, or int.MinValue when the text is
                // invalid.
                _transactionParameters.FolioNumberTo = FieldValidation.FolioNumberTo_IsValid(text);
                
                // By this point the invalid marker is already stored in FolioNumberTo.
                if (_transactionParameters.FolioNumberTo == int.MinValue)
                {
                    ResetAndShowFolioNumberToError();
                }
            }
        }

        private void ResetAndShowFolioNumberToError()
        {
            Screen.SetFolioNumberTo(string.Empty);
            Screen.FocusOnFolioNumberTo();
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom"));
        }

        public void SetMobileTransactionParameters(BXMobileLMSData.MobileTransactionParameters transactionParameters)
        {
            _transactionParameters = transactionParameters;
        }

        public void FolioNumberFrom_TextBoxValidating(string text)
        {
            //validate from
            if (text.Length == 0)
            {
                _transactionParameters.FolioNumberFrom = int.MinValue;
            }
            else
            {
                // Unlike the To handler, this checks for a non-negative result. Any negative
                // return counts as invalid.
                _transactionParameters.FolioNumberFrom = FieldValidation.FolioNumberFrom_IsValid(text);
                
                if (_transactionParameters.FolioNumberFrom >= 0)
                {
                    //always set To value to From for creation of GR PO
                    _transactionParameters.FolioNumberTo = _transactionParameters.FolioNumberFrom;
                    // The To box is overwritten as well. For example, typing 1200 into From sets
                    // FolioNumberTo to 1200 and shows "1200" in the To field.
                    Screen.SetFolioNumberTo(_transactionParameters.FolioNumberTo.ToString());
                }
                else
                {
                    ResetAndShowFolioNumberFromError();
                }
            }
        }

        private void ResetAndShowFolioNumberFromError()
        {
            Screen.SetFolioNumberFrom(string.Empty);
            Screen.FocusOnFolioNumberFrom();
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("FolioNoFromMustBeAPositiveNumberUpToEightDigits"));
        }
    }
}
