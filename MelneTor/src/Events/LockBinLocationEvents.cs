/*
 * Looks up a bin location by code and switches its lock state. OnBinLocation_Validating fetches
 * the bin, keeps it in BinLocation and shows its inactive flag. OnLockOrUnlock_Clicked sends the
 * kept bin code and its IsInactive flag to SetBinLocationLock, then re-runs validation to reload
 * the bin and the screen. A lock change therefore needs a successful validation first.
 */
using System;
using MelneTor.Screens;
using BXMobileLMSClient;
using BXMobileLMSData;

namespace MelneTor.Events
{
	public class LockBinLocationEvents : EventsBase
	{
		protected new ILockBinLocationScreen Screen
		{
			get { return (ILockBinLocationScreen)base.Screen; }
			set { base.Screen = value; }
		}

		protected BinLocation BinLocation { get; set; }

		#region Event handlers

		public void OnBinLocation_Validating(string binCode)
		{
            // Cached bin data is cleared before every lookup, so the re-validation after a lock
            // change reads the bin again rather than reusing a cached copy.
            LMSClient.ClearCache(typeof(BinLocation));
			// BinLocation is reset up front, so an empty or unknown code leaves nothing for the
			// lock button to act on.
			BinLocation = null;

			if (string.IsNullOrEmpty(binCode))
			{
				Screen.ClearScreen();
				return;
			}

			try
			{
				Screen.SetCursorToWait();
				using (LMSServices serv = new LMSServices())
				{
					BinLocation location = GetBinLocation(binCode);
					if (location == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", binCode));
						Screen.ClearScreen();
						return;
					}

					BinLocation = location;
					Screen.UpdateScreen(location.IsInactive);
				}
			}
			catch (System.Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				Screen.SetCursorToDefault();
			}
		}

		public void OnLockOrUnlock_Clicked()
		{
			// BinLocation is null unless the last validation found a bin.
			if (BinLocation == null || string.IsNullOrEmpty(BinLocation.BinLocationCode))
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
				return;
			}

			try
			{
				Screen.SetCursorToWait();

				using (LMSServices serv = new LMSServices())
				{
					bool success;
					success = serv.Services.SetBinLocationLock(AppLogic.BLRequestCtx, BinLocation.BinLocationCode, BinLocation.IsInactive);

					if (!success)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinCanNotBeDeactivated"));
						return;
					}
				}

				// Runs only when the service reported success, so BinLocation and the screen show
				// the bin's new state.
				OnBinLocation_Validating(BinLocation.BinLocationCode);
			}
			catch (System.Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				Screen.SetCursorToDefault();
			}
		}

		public void OnBack_Clicked()
		{
			Screen.CloseScreen();
		}

		#endregion
	}
}
