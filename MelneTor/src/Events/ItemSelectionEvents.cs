/*
 * Searches items by a code or name fragment, pages through the results and lets the user pick one.
 * Focus changes track the current candidate. Choose stores it either as the document filter item
 * or as the selected item, depending on the screen mode, then marks selection done and closes.
 */
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using System;

namespace MelneTor.Events
{
	public class ItemSelectionEvents : EventsBase
	{
		#region Member Variables

		private Item mySelectedItem;

		#endregion

		#region Properties

		/// <summary>
		/// Use this for type casting
		/// </summary>
		protected new IItemSelectionScreen Screen
		{
			get { return (IItemSelectionScreen)base.Screen; }
			set { base.Screen = value; }
		}

		#endregion

		#region Other Methods

		public void OnReload_Clicked(string search, bool isReloadClicked)
		{
			try
			{
				Screen.SetCursorToWait();

				using (LMSServices services = new LMSServices())
				{
					// Reload starts again at the first page; other calls keep the screen's current
					// page.
					int pageNo = isReloadClicked ? 0 : Screen.CurrentPageNum;
					PagingResult result = services.Services.GetItemsByCodeOrNamePart(AppLogic.BLRequestCtx, search, pageNo);
					
					int totalCount = result == null ? 0 : result.TotalResultCount;

					if (totalCount > 0)
					{
						Screen.FillItems(result.Items);
						Screen.TryFocusOnItem(Screen.IsDocFilter ? AppLogic.ItemDocFilter : AppLogic.SelectedItem);
						// Page count rounds up: 45 results at 20 per page gives 3 pages.
						Screen.SetDataRepeaterTotalPages((int)Math.Ceiling((double)totalCount / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay), totalCount);
					}
					else
					{
						// Cleared so Choose reports an error instead of returning an item from an
						// earlier search.
						mySelectedItem = null;
						AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
					}
				}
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

		public void OnChoose_Clicked()
		{
			if (mySelectedItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidItemFirst"));
				return;
			}

			if (Screen.IsDocFilter) 
				AppLogic.ItemDocFilter = mySelectedItem;
			else
				AppLogic.SelectedItem = mySelectedItem;
			
			AppLogic.Me.IsItemSelectionDone = true;
			Screen.CloseScreen();
		}

		public void OnCancel_Clicked()
		{
			Screen.CloseScreen();
		}

		public void OnFocused_Changed(Item item)
		{
			mySelectedItem = item;
		}

		#endregion
	}
}
