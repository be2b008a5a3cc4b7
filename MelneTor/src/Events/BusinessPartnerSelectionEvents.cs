/*
 * Runs a screen listing business partners, which are suppliers or customers depending on the
 * screen's IsSupplier flag. OnReload_Clicked searches the server by code or name fragment and
 * fills the list. OnFocused_Changed remembers the highlighted partner in a private field, and
 * OnChoose_Clicked copies it into AppLogic.Me.SelectedBusinessPartner and closes. That field stays
 * null until a focus change sets it, so choosing before any focus event shows an error.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData;
using MelneTor.Screens;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
	public class BusinessPartnerSelectionEvents : EventsBase
	{
		protected new IBusinessPartnerSelectionScreen Screen
		{
			get { return (IBusinessPartnerSelectionScreen)base.Screen; }
			set { base.Screen = value; }
		}

		public void OnReload_Clicked(string search)
		{
			try
			{
				Screen.SetCursorToWait();
				using (LMSServices lmsServices = new LMSServices())
				{
					
					List<BusinessPartner> partnerList = Screen.IsSupplier 
						? lmsServices.Services.GetSuppliersByCodeOrNamePart(AppLogic.BLRequestCtx, search) 
						: lmsServices.Services.GetCustomersByCodeOrNamePart(AppLogic.BLRequestCtx, search);
					Screen.FillBusinessPartners(partnerList);
					Screen.TryFocusOnBusinessPartner(AppLogic.Me.SelectedBusinessPartner);

					// A null list counts as zero results; clearing the remembered partner then
					// makes Choose ask for a selection again.
					int amt = partnerList == null ? 0 : partnerList.Count;
					if (amt < 1)
					{
						mySelectedBusinessPartner = null;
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
			if(mySelectedBusinessPartner == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText(Screen.IsSupplier ? "PleaseSelectASupplier" : "PleaseSelectACustomer"));
				return;
			}
			AppLogic.Me.SelectedBusinessPartner = mySelectedBusinessPartner;
			Screen.CloseScreen();
		}

		public void OnCancel_Clicked()
		{
			Screen.CloseScreen();
		}

		BusinessPartner mySelectedBusinessPartner;
		public void OnFocused_Changed(BusinessPartner partner)
		{
			mySelectedBusinessPartner = partner;
		}
	}
}
