/*
 * Starts the client. If settings are incomplete or /config is passed, it opens only the
 * configuration screen. Otherwise it configures the main form from ConfigManager values, resolves
 * the device ID, sets the date culture used for barcodes, and runs the main form once
 * AppLogic.StartUp succeeds. A single lazily created ConfigManager is shared through
 * TheConfigManager, and InitializeSoundPlayer reads its backing field directly. Any exception
 * during startup or while the form runs is shown in a message box, after which Main returns.
 */
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor;
using TalviVel.Screens;
using TalviVel.Services;
using BXMobileLMSConfigClient;
using BXMobileLMSConfigService;
using BXMobileLMSData;
using VelmeDor;
using BxServiceClientLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TalviVel
{
    static class Program
    {
        private static ConfigManager _theConfigManagerInstance;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main(string[] args)
        {
            List<string> argsList = args == null ? new List<string>() : new List<string>(args);

            // SettingsExist runs first, and its reads through TheConfigManager create the shared
            // ConfigManager that later code relies on.
            if (!SettingsExist() || argsList.Contains("/config"))
            {
                Application.Run(new ConfigScreen());
            }
            else
            {
                bool isTest = argsList.Contains("/test");

                string debugDeviceId = null;
                // Only the last /deviceid= argument counts. For /deviceid=ABC, the substring after
                // the 10-character prefix yields ABC.
                foreach (var arg in argsList)
                {
                    if (arg.StartsWith("/deviceid="))
                    {
                        debugDeviceId = arg.Substring("/deviceid=".Length);
                    }
                }
                try
                {
                    AppLogic.SetDiagnosticLoggerMethod(LogDiagnostic);
                    MainForm mainForm = new MainForm();
                    MainForm.IsTest = isTest;
                    // Only these two exact layout strings change the form's mode; any other value
                    // leaves the default.
                    if (TheConfigManager.WindowLayout.Value == "Maximized Borderless")
                    {
                        mainForm.SetFullScreenBorderlessMode();
                    }
                    if (TheConfigManager.WindowLayout.Value == "Desktop Fullscreen")
                    {
                        mainForm.SetDesktopFullScreenMode();
                    }

                    // Operating-system buttons are used unless the setting is exactly Y.
                    mainForm.UseOperatingSystemButtons = (TheConfigManager.NoBuiltInButtons.Value != "Y");
                    mainForm.CustomizationDebugMode = (TheConfigManager.CustomizationAssist.Value == "Y");
                    AppLogic.CustomizationDebugMode = mainForm.CustomizationDebugMode;
                    AppLogic.DemoMode = false;
                    string deviceID = WM6DeviceIDUtility.GetDeviceID();
                    string configDeviceId = TheConfigManager.DeviceID.Value;
                    // The priority is the command-line ID, then the device's own ID, then the
                    // configured ID. For example, with no /deviceid and GetDeviceID returning
                    // null, the configured value is used.
                    string tempDeviceId = debugDeviceId != null ? debugDeviceId : (deviceID != null ? deviceID : configDeviceId);
                    mainForm.TesterMode = (TheConfigManager.TesterMode.Value == "Y");

                    mainForm.SetMobilePlatformTypeAndApplicationId("WinForm", "WH9");
                    mainForm.SetMobileDeviceId(tempDeviceId);
                    AppLogic.SetDeviceID(tempDeviceId);
                    // A timeout that does not parse as an integer leaves AppLogic.TimeoutInSecs
                    // unchanged.
                    if (BXMobileLMSData.Util.IntTryParse(TheConfigManager.Timeout.Value))
                        AppLogic.TimeoutInSecs = int.Parse(TheConfigManager.Timeout.Value);

                    // InvariantCulture is read-only, so a clone is needed before TwoDigitYearMax
                    // can be changed. Only a four-digit integer is applied. For example, 2049
                    // makes two-digit year 49 read as 2049 and 50 read as 1950.
                    CultureInfo cultureInfo = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                    if (TheConfigManager.TwoDigitYearMax.Value.Length == 4 && Util.IntTryParse(TheConfigManager.TwoDigitYearMax.Value))
                    {
                        cultureInfo.DateTimeFormat.Calendar.TwoDigitYearMax = cultureInfo.Calendar.TwoDigitYearMax = int.Parse(TheConfigManager.TwoDigitYearMax.Value);
                    }
                    BarCodeDecoded.CultureInfoForBarcode = cultureInfo;

                    mainForm.Icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("TalviVel.BXMobileWH9.ico"));

                    // If StartUp returns false, the main form is never run and Main returns
                    // without a message.
                    if (AppLogic.StartUp(new ScreenFactory(mainForm)))
                    {
                        // Sound setup comes after StartUp because it fetches sound files through
                        // AppLogic.Me.
                        InitializeSoundPlayer();

                        mainForm.RegisterServerNotification(AppLogic.Me);
                        mainForm.Text = AppLogic.ClientVersionStr;
                        // Any difference between the client and server version strings adds a
                        // suffix to the title.
                        if (AppLogic.ClientVersionStr != AppLogic.ServerVersionStr)
                        {
                            mainForm.Text += " (mismatch)";
                        }

                        Application.Run(mainForm);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Fensanix Scan", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// The instance is created on first read and reused for the rest of the process.
        /// </summary>
        public static ConfigManager TheConfigManager
        {
            get
            {
                if (_theConfigManagerInstance == null)
                    _theConfigManagerInstance = new ConfigManager();

                return _theConfigManagerInstance;
            }
        }

        /// <summary>
        /// Keeps a diagnostic message; once the log needs a flush it goes to the server, emptied
        /// first because the call that sends it is logged too.
        /// </summary>
        private static void LogDiagnostic(string message)
        {
            DiagnosticLogger.Me.Log(message);
            if (DiagnosticLogger.Me.NeedsFlush())
            {
                string log = DiagnosticLogger.Me.GetLog();
                DiagnosticLogger.Me.Clear();
                // EmployeeID falls back to 0 when no employee is set on AppLogic.Me.
                AppLogic.SendDiagnosticLog(new BxServiceCommon.Data.DiagnosticLogRequest { Day = DateTime.Now, ClientID = AppLogic.DeviceID, EmployeeID = AppLogic.Me.Employee == null ? 0 : AppLogic.Me.Employee.EmployeeID, LogContents = log });
            }
        }

        /// <summary>
        /// A false result sends Main to ConfigScreen instead of the main form.
        /// </summary>
        private static bool SettingsExist()
        {
            if (string.IsNullOrEmpty(TheConfigManager.ServerURL.Value) ||
                string.IsNullOrEmpty(TheConfigManager.Database.Value) ||
                string.IsNullOrEmpty(TheConfigManager.Language.Value) ||
                string.IsNullOrEmpty(TheConfigManager.WindowLayout.Value))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The backing field is non-null here because Main has already gone through
        /// TheConfigManager.
        /// </summary>
        private static void InitializeSoundPlayer()
		{
            SoundSettings.AllowToPlaySound = (_theConfigManagerInstance.PlaySound.Value == "Y");
            if (SoundSettings.AllowToPlaySound)
			{
                bool isMissingSoundFile = false;
                SoundSettings.SuccessSound = null;
                SoundSettings.FailSound = null;

                if (!string.IsNullOrEmpty(_theConfigManagerInstance.SuccessSound.Value) && !_theConfigManagerInstance.SuccessSound.Value.StartsWith("["))
                {
                    // A value starting with < skips the server fetch, so the built-in SUCCESS
                    // resource is used below.
                    if (!string.IsNullOrEmpty(_theConfigManagerInstance.SuccessSound.Value) && !_theConfigManagerInstance.SuccessSound.Value.StartsWith("<"))
                    {
                        SoundSettings.SuccessSound = AppLogic.Me.GetStreamFromServer(_theConfigManagerInstance.Database.Value, _theConfigManagerInstance.SuccessSound.Value);
                        // A null stream means the named file could not be fetched. The name is
                        // flagged and the built-in sound takes its place.
                        if (SoundSettings.SuccessSound == null)
						{
                            isMissingSoundFile = true;
						}
                    }
                    if (SoundSettings.SuccessSound == null)
                    {
                        SoundSettings.SuccessSound = new MemoryStream(MelneTor.Properties.Resources.SUCCESS);
                    }
                }
                // Fail sounds follow the same rule: a < prefix or an empty value leads to the
                // built-in FAIL resource.
                if (!string.IsNullOrEmpty(_theConfigManagerInstance.FailSound.Value) && !_theConfigManagerInstance.FailSound.Value.StartsWith("<"))
                {
                    SoundSettings.FailSound = AppLogic.Me.GetStreamFromServer(_theConfigManagerInstance.Database.Value, _theConfigManagerInstance.FailSound.Value);
                    if (SoundSettings.FailSound == null)
                    {
                        isMissingSoundFile = true;
                    }
                }
                if (SoundSettings.FailSound == null)
                {
                    SoundSettings.FailSound = new MemoryStream(MelneTor.Properties.Resources.FAIL);
                }

                // The message is stored even though a built-in sound replaced each file that could
                // not be fetched.
                if (isMissingSoundFile)
                {
                    AppLogic.MissingSoundFileMessage = L.MissingSoundFile;
                }
            }
        }
    }
}
