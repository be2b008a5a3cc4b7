/*
 * Gives the splash screen the admin info passed to the constructor when it loads, opens the login
 * screen once Done is called, and turns customization off.
 */
using BxServiceCommon.Data;

using MelneTor.Screens;
using BXMobileLMSData;


namespace MelneTor.Events
{
	public class SplashEvents : EventsBase
	{
		private ISplashScreen Screen
		{
			get { return (ISplashScreen) base.Screen; }
			set { base.Screen = value; }
		}

		private AdminInfo AdminInfo { get; set; }

		public SplashEvents(AdminInfo adminInfo)
		{
			AdminInfo = adminInfo;
		}

		public override void OnLoad(ILMSScreen screen)
		{
			base.OnLoad(screen);
			Screen.SetAdminInfo(AdminInfo);
		}

		public void Done()
		{
			AppLogic.NewLoginScreen();
		}

		protected override bool CustomizationEnabled
		{
			get { return false; }
		}
	}
}
