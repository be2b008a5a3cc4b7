/*
 * Drives the packing screen's delivery list: it loads one page of open deliveries for the current
 * employee and branch, works out how many lines of each delivery are packed, and tracks which
 * delivery the user has focused. AppLogic.Me.SelectedDelivery is the shared state.
 * OnFocused_Changed sets it, OnPack_Pressed requires it before opening the packing lines screen,
 * and OnReload_Pressed and OnBack_Pressed reset it. The myDocNumber filter is set only by
 * OnTextDeliveryDocNumber_Validating, after the server confirms the delivery exists, and it is
 * reset when the screen is entered with no selected delivery.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using BLServicesBaseInterfaces;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSServices;

#endregion

namespace MelneTor.Events
{
    public class PackingEvents : EventsBase
    {
		/// <summary>
		/// Document number filter passed to GetOpenDeliveries; Int32.MinValue means no filter, and
		/// the validating handler compares against it to report whether the filter changed.
		/// </summary>
		private int myDocNumber = Int32.MinValue;
		/// <summary>
		/// Deliveries of the page last loaded by OnReload_Pressed, in display order, so an index
		/// here matches a row index in the screen's data repeater; null when the last load returned
		/// nothing.
		/// </summary>
		private List<Delivery> myDeliveries;

		#region Properties

        /// <summary>
        /// Narrows the base screen to the packing screen interface; the cast throws if a screen of
        /// another type was assigned.
        /// </summary>
        protected MelneTor.Screens.IPackingScreen Screen
		{
			get { return (MelneTor.Screens.IPackingScreen)base.Screen; }
			set { base.Screen = value; }
		}

		#endregion

        /// <summary>
        /// A null selected delivery is read as a fresh entry rather than a return from a child
        /// screen, because OnBack_Pressed and OnReload_Pressed clear the selection.
        /// </summary>
        protected virtual bool IsComingFromMainMenu()
        {
			return AppLogic.Me.SelectedDelivery == null;
        }
        public override void OnActivate()
        {
            base.OnActivate();

            // The DocEntry is read before reloading because OnReload_Pressed sets SelectedDelivery
            // to null; passing false keeps this automatic reload from showing the no-result
            // message.
            if (!IsComingFromMainMenu())
            {
                int lastSelectedDeliveryDocEntry = AppLogic.Me.SelectedDelivery.DocEntry;
                OnReload_Pressed(false);
                FocusOnCurrentDelivery(lastSelectedDeliveryDocEntry);
            }
            else
            {
				// Entering from the main menu drops any document number filter left from an
				// earlier visit.
				myDocNumber = Int32.MinValue;
            }
        }

        /// <summary>
        /// Focuses the row whose DocEntry matches; nothing happens if the list is not loaded or the
        /// delivery is not on the current page.
        /// </summary>
        private void FocusOnCurrentDelivery(int lastDocEntry)
        {
            if (myDeliveries == null)
                return;
            for (int i = 0; i < myDeliveries.Count; i++)
            {
                if (myDeliveries[i].DocEntry == lastDocEntry)
                {
                    Screen.FocusDataRepeater(i);
                    break;
                }
            }
        }
        
        #region Button Click
        /// <summary>
        /// The lines and packages of every delivery on the page are fetched in two calls, keyed by
        /// the distinct DocEntry values, and then handed to GetItemsToDisplay one delivery at a
        /// time.
        /// </summary>
        public virtual void OnReload_Pressed(Boolean buttonPressed)
        {
            if (!IsServerConnectionAlive())
                return;
			// The selection is cleared before loading because the list rows are about to be
			// replaced.
			AppLogic.Me.SelectedDelivery = null;
			
            try
            {
                Screen.SetCursorToWait();
				using (LMSServices service = new LMSServices())
                {
					PagingResult pagingResult = service.Services.GetOpenDeliveries(AppLogic.BLRequestCtx,
                        myDocNumber, String.Empty, Util.NULL_Date, String.Empty, false, AppLogic.Me.Employee.EmployeeID, 
                        AppLogic.Me.Employee.BranchId, ((MelneTor.Screens.IPageableScreen)Screen).CurrentPageNum);
					// A null paging result counts as zero results, so the page count set below
					// becomes 0.
					int totalResultCount = (pagingResult == null) ? 0 : pagingResult.TotalResultCount;
					myDeliveries = (pagingResult == null) ? null : pagingResult.Deliveries;
                    if (myDeliveries != null && myDeliveries.Count > 0)
                    {
                        // Duplicates are skipped so each DocEntry is sent once to the line and
                        // package queries.
                        List<int> docEntryList = new List<int>();
                        foreach (Delivery del in myDeliveries)
                        {
                            if (!docEntryList.Contains(del.DocEntry))
                            {
                                docEntryList.Add(del.DocEntry);
                            }
                        }
                        List<DeliveryLine> lines = service.Services.GetDeliveryLines(AppLogic.BLRequestCtx, docEntryList);
                        List<DeliveryPackage> deliveryPackages = service.Services.GetDeliveryPackages(AppLogic.BLRequestCtx, docEntryList);
                        foreach (Delivery del in myDeliveries)
                        {
                            List<ItemInPackage> itemsToDisplay = PackingQuantitiesEvents.GetItemsToDisplay(del.DocEntry, true, lines, deliveryPackages);
                            // A line counts as packed when its total quantity equals its quantity
                            // in packages; e.g. totals against packed of 5/5, 3/2 and 4/4 give
                            // LineCountPacked 2 and LineCountPackableTotal 3.
                            del.LineCountPacked = (from itp in itemsToDisplay
                                                   where (itp.QuantityTotal - itp.QuantityInPackage) == 0
                                                   select itp).ToList().Count;
                            del.LineCountPackableTotal = (itemsToDisplay == null) ? 0 : itemsToDisplay.Count;
                        }
                    }
                    Screen.FillDataRepeater(myDeliveries);
                    // Only a reload started by the button reports an empty result. The total page
                    // count set after this is rounded up in double arithmetic, e.g. 45 results at
                    // 20 per page give 3 pages, not 2.
                    if (buttonPressed)
                    {
						if (myDeliveries == null || myDeliveries.Count == 0)
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                    }
					((MelneTor.Screens.IPageableScreen)Screen).SetDataRepeaterTotalPages((int)Math.Ceiling((double)totalResultCount / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalResultCount);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Restores the cursor after both success and failure.
                TrySetCursorToDefault();
            }
        }

        public void OnPack_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;
            if (AppLogic.Me.SelectedDelivery == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectADelivery"));
                return;
            }
            AppLogic.NewPackingLinesScreen();
        }

        /// <summary>
        /// Both the delivery and line selections are cleared so the next entry into this screen
        /// counts as coming from the main menu.
        /// </summary>
        public void OnBack_Pressed()
        {
            AppLogic.Me.SelectedDelivery = null;
            AppLogic.SelectedDeliveryLine = null;
            Screen.CloseScreen();
        }
        #endregion

        /// <summary>
        /// Returns whether the filter changed, so the caller can decide to reload. The filter is
        /// reset first and set to the parsed number only once GetDelivery finds it in the
        /// employee's branch; e.g. with a filter of 100, the input "abc" leaves Int32.MinValue and
        /// returns true, while "100", once found, returns false.
        /// </summary>
        public bool OnTextDeliveryDocNumber_Validating(String docNumberText)
        {
			if (!IsServerConnectionAlive())
				return false;
            int oldDocNumber = myDocNumber;
            myDocNumber = Int32.MinValue;
            // Empty input removes the filter; the result is true only if a filter had been set.
            if (String.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearDocNumber();
				return oldDocNumber != Int32.MinValue;
            }
            try
            {
                int docNumber = Int32.Parse(docNumberText);
                using (LMSServices service = new LMSServices())
                {
                    Delivery del = service.Services.GetDelivery(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId);
                    if (del == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("DeliveryNotFound", docNumberText));
                        Screen.FocusOnDocNumber();
						return oldDocNumber != Int32.MinValue;
                    }
                    myDocNumber = docNumber;
                }
            }
            catch (FormatException)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            return oldDocNumber != myDocNumber;
        }

        /// <summary>
        /// Records the focused row as the shared selection, which OnPack_Pressed and OnActivate
        /// use.
        /// </summary>
        public virtual void OnFocused_Changed(Delivery delivery)
        {
            AppLogic.Me.SelectedDelivery = delivery;
        }
    }
}
