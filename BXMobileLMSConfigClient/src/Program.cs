/*
 * Starts the app by building the configuration form, giving it an embedded icon, and running it as
 * the main window.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace BXMobileLMSConfigClient
{
	class Program
	{
		[MTAThread()]
		static void Main()
		{
			ConfigScreen mainScreen;

			mainScreen = new ConfigScreen();
			// The icon is read from the assembly's embedded resources by name, so it needs no
			// separate file on disk.
			mainScreen.Icon = new System.Drawing.Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("BXMobileLMSConfigClient.BXMobileWH9Config.ico"));
			Application.Run(mainScreen);
		}
	}
}
