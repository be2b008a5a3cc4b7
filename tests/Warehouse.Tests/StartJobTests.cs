/*
 * Drives the warehouse client end to end through ProgramHarness. Each test starts the program,
 * moves through its screens by setting fields, clicking buttons and waiting for screen names, and
 * then checks the static AppLogic and SoundSettings state that the program leaves behind. The
 * tests cover start-up against a reachable and an unreachable server, login and its failures,
 * logout and the idle timeout, sound loading and the diagnostic log upload, and the menu without
 * built-in buttons. Each harness sits in a using block, so it is disposed even when an assertion
 * throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor;
using Xunit;

namespace Warehouse.Tests
{
    public class StartJobTests
    {
        [Fact]
        public void StartLoadsTheServersSettingsAndShowsSplashThenLogin()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // Start returns true here and false for an unreachable server, so its result tells
                // whether start-up reached the server.
                Assert.True(program.Start());

                // Right after Start returns, the splash screen is current; the login screen comes
                // later, which is why it is waited for below.
                Assert.Equal("SplashScreen", program.ScreenName);
                Assert.False(string.IsNullOrEmpty(AppLogic.AdminInfo.CompanyName));
                // The timeout must hold the loaded value; the logout test later lowers it to 1 to
                // make the session expire.
                Assert.Equal(15, AppLogic.Configuration.TimeoutInterval);
                // The version reported by the server has to equal the client's own version string.
                Assert.Equal(AppLogic.ClientVersionStr, AppLogic.ServerVersionStr);
                // CustomizationManager is a non-public static property, so it is read by
                // reflection; renaming it breaks this line when the test runs, not when it
                // compiles.
                CustomizationManager customization = (CustomizationManager)typeof(AppLogic).GetProperty("CustomizationManager", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // Single requires exactly one custom field on this page's customization.
                Assert.Single(customization.GetCustomizationForPage("QueryStocksScreen").CustomFields);
                program.WaitFor("LoginScreen");
                // The login screen shows the same company name that was loaded at start.
                Assert.Equal(AppLogic.AdminInfo.CompanyName, program.GetField("TextCompany"));
            }
        }

        [Fact]
        public void UnreachableServerShowsItsErrorAndTheProgramDoesNotRun()
        {
            // With startStandIn false the harness starts no server, so the configured URL cannot
            // be reached.
            using (ProgramHarness program = new ProgramHarness(startStandIn: false))
            {
                Assert.False(program.Start());

                // The message starts with the "Error: " prefix and names the URL in parentheses,
                // so a change to either format fails these checks.
                Assert.StartsWith("Error: ", program.LastMessage);
                Assert.Contains("(" + program.Settings.ServerURL.Value + ")", program.LastMessage);
                // No screen was ever made current when start-up fails.
                Assert.Null(program.Form.CurrentScreen);
            }
        }

        [Fact]
        public void LoginWithPinAndPasswordOpensTheMainMenuWithCompanyEmployeeAndPrinter()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                Assert.True(program.Start());
                program.WaitFor("LoginScreen");
                program.SetField("TextUser", "1111");
                // Before the user picks a printer, the combo shows this one.
                Assert.Equal("Label printer dock 1", program.GetField("ComboBoxPrinter"));
                // A List click opens the combo's choices as a separate selection screen.
                program.Click("ComboBoxPrinter", BXMobileTester.ClickType.List);
                program.WaitFor("PrinterSelectionScreen");
                // Rows count from 1; the second row is the printer that is later expected both by
                // name and by the code PRN2.
                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("LoginScreen");
                Assert.Equal("Office printer", program.GetField("ComboBoxPrinter"));

                program.Login("1111", "demo");

                program.WaitFor("MainMenuScreen");
                Assert.Equal(AppLogic.AdminInfo.CompanyName, program.GetField("TextCompany"));
                Assert.Equal("Ada Marsh", program.GetField("TextEmployee"));
                Assert.Equal("PRN2", AppLogic.Me.SelectedPrinter.Code);
                // An empty Messages shows that nothing along the whole path raised a message.
                Assert.Empty(program.Messages);
            }
        }

        [Fact]
        public void WrongPasswordAndUnknownEmployeeStayOnLoginWithTheirMessages()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                Assert.True(program.Start());

                program.Login("1111", "wrong");
                // The expected texts are built with TranslateText, so they follow the active
                // language; every message ends with a trailing space.
                Assert.Equal("Error: " + AppLogic.TranslateText("PasswordInvalid") + " ", program.LastMessage);
                program.Login("9999", "demo");
                // The unknown ID is passed as an argument and becomes part of the translated text.
                Assert.Equal("Error: " + AppLogic.TranslateText("NoEmployeeFoundForID", "9999") + " ", program.LastMessage);

                Assert.Equal("LoginScreen", program.ScreenName);
                // A failed login leaves no employee on AppLogic.Me.
                Assert.Null(AppLogic.Me.Employee);
            }
        }

        [Fact]
        public void LogoutAndIdleTimeoutReturnToLogin()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin("2222", "secret");
                // Pressing OK on the main menu logs out: the employee is cleared and the user
                // field is emptied.
                program.Click("OK");
                program.WaitFor("LoginScreen");
                Assert.Null(AppLogic.Me.Employee);
                Assert.Equal(string.Empty, program.GetField("TextUser"));

                program.Login("1111", "demo");
                program.WaitFor("MainMenuScreen");
                // A value of 1 lets the idle timeout fire within the waits below.
                AppLogic.Configuration.TimeoutInterval = 1;
                program.PressMenuButton("OnButtonPickingPressed");
                // While the user waits, message boxes show as without the tester.
                FieldInfo trap = typeof(MainForm).GetField("myMessageTrap", BindingFlags.NonPublic | BindingFlags.Instance);
                // Enum.Parse on the field's own type sets the member named None without
                // referencing the enum type; a renamed field or member makes this line fail when
                // the test runs.
                trap.SetValue(program.Form, Enum.Parse(trap.FieldType, "None"));
                program.WaitFor("LoginScreen");
                Assert.Null(AppLogic.Me.Employee);
                // The screen goes back to login first; the warning follows it, and the user presses its OK.
                Form box = null;
                // Polls every 100 ms for up to 30 seconds for a visible modal form and stops as
                // soon as one is found.
                for (DateTime end = DateTime.Now.AddSeconds(30); box == null && DateTime.Now < end; Thread.Sleep(100))
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                Assert.NotNull(box);
                // The box belongs to the UI thread, so the click goes through Invoke; Single
                // requires exactly one visible, enabled button captioned OK.
                box.Invoke((Action)(() => box.Controls.OfType<Button>().Single(b => b.Visible && b.Enabled && b.Text == "OK").PerformClick()));
                string expired = "Warning: " + AppLogic.TranslateText("SessionExpired") + " ";
                // The warning is only recorded once the box is closed, so Messages is polled again
                // with the same limit.
                for (DateTime end = DateTime.Now.AddSeconds(30); !program.Messages.Contains(expired) && DateTime.Now < end; Thread.Sleep(100)) { }
                Assert.Contains(expired, program.Messages);

                // The next login works at once.
                program.Login("2222", "secret");
                program.WaitFor("MainMenuScreen", 10);
            }
        }

        [Fact]
        public void SoundsComeFromTheServerOrBuiltInMessagesPlayThemAndTheLogGoesToTheServer()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // Both sound settings are set before Start: one is a file fetched from the server,
                // the other selects the built-in sound.
                program.Settings.SuccessSound.Value = "Sounds\\ok.wav";
                program.Settings.FailSound.Value = "<built-in>";
                Assert.True(program.Start());

                Assert.Null(AppLogic.MissingSoundFileMessage);
                // Only lengths are compared: the loaded success sound must be as long as the
                // stream the server returns for the same path.
                Assert.Equal(AppLogic.Me.GetStreamFromServer("DEMO_NORTH", "Sounds\\ok.wav").Length, SoundSettings.SuccessSound.Length);
                // The "<built-in>" setting makes the fail sound the embedded FAIL resource.
                Assert.Equal(MelneTor.Properties.Resources.FAIL.Length, SoundSettings.FailSound.Length);
                Assert.True(SoundSettings.PlayStreamSound(SoundSettings.SuccessSound));
                Assert.True(SoundSettings.PlayStreamSound(SoundSettings.FailSound));

                program.WaitFor("LoginScreen");
                SoundSettings.IsBarcodeScanning = true;
                program.Click("OK");
                // OK with no employee ID gives this error, and the error also switches barcode
                // scanning off.
                Assert.Equal("Error: " + AppLogic.TranslateText("PleaseTypeAValidEmployeeIDFirst") + " ", program.LastMessage);
                Assert.False(SoundSettings.IsBarcodeScanning);

                // Employee 3333 has diagnostic logging on: the log that grows while they work goes to the server.
                TextWriter console = Console.Out;
                // Console output is captured in a StringWriter so the program's request log can be
                // searched; the finally block restores the real writer for later tests.
                StringWriter standInLog = new StringWriter();
                Console.SetOut(standInLog);
                try
                {
                    program.SetField("TextUser", "3333");
                    // The business place is chosen through its selection screen before the
                    // password is entered.
                    program.Click("ComboBoxBusinessPlace", BXMobileTester.ClickType.List);
                    program.WaitFor("BusinessPlaceSelectionScreen");
                    program.Click("OK");
                    program.WaitFor("LoginScreen");
                    program.SetField("TextPassword", "rover");
                    program.Click("OK");
                    program.WaitFor("MainMenuScreen");
                    // Repeats up to 50 rounds of opening picking, reloading and going back, and
                    // stops as soon as a successful POST of the diagnostic log appears in the
                    // captured output.
                    for (int i = 0; i < 50 && !standInLog.ToString().Contains("POST /bxmobilelmsdiagnosticlog/ -> 200"); i++)
                    {
                        program.PressMenuButton("OnButtonPickingPressed");
                        program.WaitFor("PickingScreen");
                        program.Click("ButtonReload");
                        program.Option("Back");
                        program.WaitFor("MainMenuScreen");
                    }
                }
                finally
                {
                    Console.SetOut(console);
                }
                Assert.Contains("POST /bxmobilelmsdiagnosticlog/ -> 200", standInLog.ToString());
            }
        }

        [Fact]
        public void WithoutBuiltInButtonsTheRightButtonRunsTheOptionItShows()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // The setting is changed before start so that the main menu is built without
                // built-in buttons.
                program.Settings.NoBuiltInButtons.Value = "Y";
                program.StartAndLogin();

                // The menu's functions are its options; the right button shows the first one.
                Button right = program.Ui(() => program.Form.Controls.Find("PanelButton", true)[0].Controls.OfType<Button>().Last());
                Assert.True(program.Ui(() => right.Visible && right.Enabled && program.Form.CurrentScreen.Options.Count() > 1));
                // The right button carries the caption of the menu's ButtonGRPO, and clicking it
                // must open that job's screen.
                Assert.Equal(program.Ui(() => program.Form.CurrentScreen.Controls.Find("ButtonGRPO", true)[0].Text), program.Ui(() => right.Text));
                program.Ui(() => right.PerformClick());
                program.WaitFor("GoodsReceiptPOScreen", 10);
            }
        }
    }
}
