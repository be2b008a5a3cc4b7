/*
 * Drives the configuration screen end to end. Each test opens a ConfigProgram, acts on the
 * screen's controls on its UI thread, then checks the message boxes the screen showed and the
 * settings it stored. ConfigProgram reaches the screen's private controls and fields by reflection
 * through Field. It marshals every touch of a control through Ui. It also closes modal message
 * boxes from a timer, so a blocking call can return. Tests that need an empty server URL or
 * database keep the harness value first, so they can type it back or look for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BxServiceClientLib;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileLMSConfigClient;
using BXServiceStandIn;
using VelmeDor;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// The config program's ConfigScreen against the stand-in, its settings through
    /// ConfigManager (ProgramHarness starts the stand-in and puts the settings back afterwards).
    /// </summary>
    public class ConfigProgramTests
    {
        [Fact]
        public void BadUrlIsRefusedAndDiscoveryOnThisMachineFindsTheStandIn()
        {
            using (ProgramHarness p = new ProgramHarness())
            {
                // Kept so it can be typed back or looked for later; clearing the setting makes the
                // screen open with no server.
                string url = p.Settings.ServerURL.Value;
                p.Settings.ServerURL.Value = string.Empty;
                Assert.Equal("127.0.0.1", DiscoveryClient.DiscoveryAddress);
                // Another stand-in may hold the usual discovery port: this one answers on a port of its own.
                int discoveryPort = DiscoveryClient.DiscoveryPort;
                using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    DiscoveryClient.DiscoveryPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
                }
                new Thread(p.StandIn.AnswerDiscovery) { IsBackground = true }.Start();
                try
                {
                    using (ConfigProgram c = new ConfigProgram())
                    {
                        // Nothing listens on port 1 of the loopback address, so validation refuses
                        // this URL with one message.
                        c.Type("http://127.0.0.1:1/");
                        Assert.Equal(new[] { L.CouldNotConnectToServerPleaseVerifyURL }, c.Messages);

                        List<string> found = null;
                        // Runs on the UI thread from the dialog timer. It takes the discovered
                        // URLs from the dialog's private list, focuses the entry equal to the
                        // harness URL and presses Select.
                        c.OnDialog = dialog =>
                        {
                            found = ((IEnumerable<ServerSelectScreen.ServerEntry>)Field(dialog, "myServlist")).Select(s => s.ServerURL).ToList();
                            object list = Field(dialog, "DataRepeater");
                            // If the URL was not discovered, IndexOf gives -1, and the Contains
                            // check below then fails.
                            list.GetType().GetProperty("FocusedIndex").SetValue(list, found.IndexOf(url), null);
                            ((MenuItem)Field(dialog, "menuItemSelect")).PerformClick();
                        };
                        // The call that opens the server list returns only after the dialog has
                        // been answered and closed.
                        c.Ui(() => c.Get<BXLabelledTextBox>("TextServerURL").PerformCFLClick());

                        Assert.Contains(url, found);
                        Assert.Equal(url, c.Ui(() => c.Get<BXLabelledTextBox>("TextServerURL").Text));
                        Assert.Equal(url, c.Ui(() => c.Get<string>("myServerURL")));
                        // The only message is still the refusal of the port 1 URL; choosing a
                        // discovered server shows none.
                        Assert.Single(c.Messages);
                    }
                }
                finally
                {
                    // DiscoveryPort is static, so it is put back even when an assertion fails.
                    DiscoveryClient.DiscoveryPort = discoveryPort;
                }
            }
        }

        [Fact]
        public void TypedServerListsItsDatabasesAndTheChosenOneIsSaved()
        {
            using (ProgramHarness p = new ProgramHarness())
            {
                string url = p.Settings.ServerURL.Value;
                // Both settings are emptied so the databases listed come from typing the URL, not
                // from saved values.
                p.Settings.ServerURL.Value = string.Empty;
                p.Settings.Database.Value = string.Empty;
                using (ConfigProgram c = new ConfigProgram())
                {
                    // Leaving the box validates the URL and loads the server's databases into
                    // myDatabases.
                    c.Type(url);
                    Assert.Equal(new[] { "DEMO_NORTH", "DEMO_TEST" }, c.Ui(() => c.Get<List<BXMobileLMSData.DatabaseEntry>>("myDatabases").Select(d => d.DatabaseName).ToArray()));

                    // Index 1 picks the second database, which the assertion below expects to be
                    // saved.
                    c.Ui(() => c.Get<BXDataRepeater>("DataRepeater").FocusedIndex = 1);
                    c.Click("OKMenuItem");

                    // OK both saves and ends the program, so only one message box appears.
                    Assert.Equal(new[] { L.SuccessfullySavedSettings }, c.Messages);
                    Assert.Equal(url, p.Settings.ServerURL.Value);
                    Assert.Equal("DEMO_TEST", p.Settings.Database.Value);
                }
            }
        }

        [Fact]
        public void ServerSoundFilesAreListedPlayedAndSaved()
        {
            using (ProgramHarness p = new ProgramHarness())
            using (ConfigProgram c = new ConfigProgram())
            {
                // The first two entries are the fixed default and no-sound choices; the server's
                // files follow from index 2.
                string[] success = c.Ui(() => c.Get<ComboBox>("ComboBoxSuccessSound").Items.Cast<object>().Select(o => o.ToString()).ToArray());
                Assert.Equal(new[] { "< " + L.DefaultSound + " >", "[ " + L.NoSound + " ]", @"Sounds\ok.wav", @"Sounds\fail.wav" }, success);

                // Choosing a file plays it (fetched from the server); one that can't be played is refused.
                c.Ui(() => c.Get<TabControl>("tabDiagnostics").SelectedIndex = 3);
                c.Ui(() => c.Get<ComboBox>("ComboBoxSuccessSound").SelectedIndex = 2);
                c.Ui(() => c.Get<ComboBox>("ComboBoxFailSound").SelectedIndex = 2);
                // The single success message checked below shows that neither choice was refused.
                c.Click("OKMenuItem");

                Assert.Equal(new[] { L.SuccessfullySavedSettings }, c.Messages);
                Assert.Equal(@"Sounds\ok.wav", p.Settings.SuccessSound.Value);
                Assert.Equal(@"Sounds\fail.wav", p.Settings.FailSound.Value);
            }
        }

        [Fact]
        public void DeviceIdComesFromTheServer()
        {
            using (ProgramHarness p = new ProgramHarness())
            {
                // The screen is expected to show this value back, in the message box captured in
                // Messages.
                p.Settings.DeviceID.Value = "CFGTEST-01";
                using (ConfigProgram c = new ConfigProgram())
                {
                    c.Click("ShowIDButton");
                    Assert.Equal(new[] { "Device ID = CFGTEST-01" }, c.Messages);
                }
            }
        }

        [Fact]
        public void ConnectionTestsShowTheirFigures()
        {
            using (ProgramHarness p = new ProgramHarness())
            using (ConfigProgram c = new ConfigProgram())
            {
                c.Ui(() => c.Get<TabControl>("tabDiagnostics").SelectedIndex = 2);
                c.Click("buttonTests");
                // The run ends by setting the caption "Run Tests" (the designer's is "Run tests").
                for (DateTime end = DateTime.Now.AddSeconds(180); DateTime.Now < end && c.Ui(() => c.Get<Button>("buttonTests").Text) != "Run Tests"; Thread.Sleep(200)) { }
                string results = c.Ui(() => c.Get<TextBox>("textBoxDiagnosticResults").Text);

                Assert.Contains("Finished tests", results);
                Assert.Matches(@"T01: Transfer \(2 calls avg.\):\s+\d+ kB in \d+ ms \(\d+ kB/s\)", results);
                // The second figure may be negative, so the pattern allows a minus sign.
                Assert.Matches(@"T02: Calls \(200 calls avg.\):\s+\d+ ms \(= \d+ \+ -?\d+\)", results);
                Assert.Matches(@"T03: Get Item \(100 calls avg.\):\s+Item \S+, \d+ ms", results);
                Assert.Matches(@"T04: Get Sales Order \(5 calls avg.\):\s+Order \S+, \d+ ms", results);
                // No message box appeared during the run.
                Assert.Empty(c.Messages);
            }
        }

        [Fact]
        public void OkRefusesEachBadInputThenSavesASecondStartReadsBackAndCancelLeaves()
        {
            using (ProgramHarness p = new ProgramHarness())
            {
                string url = p.Settings.ServerURL.Value;
                // An empty URL and language make the first OKs each refuse one input, in the order
                // the screen checks them.
                p.Settings.ServerURL.Value = string.Empty;
                p.Settings.Language.Value = string.Empty;
                using (ConfigProgram c = new ConfigProgram())
                {
                    // Refused for the empty URL; each refusal leaves the screen open for the next
                    // step.
                    c.Click("OKMenuItem");
                    c.Type(url);
                    c.Click("OKMenuItem");
                    c.Ui(() => c.Get<ComboBox>("ComboBoxLanguage").SelectedItem = "English");
                    c.Ui(() => c.Get<TabControl>("tabDiagnostics").SelectedIndex = 1);
                    c.Ui(() => c.Get<BXLabelledTextBox>("TextTimeout").Text = "abc");
                    // Refused because the timeout is not a number.
                    c.Click("OKMenuItem");
                    c.Ui(() => c.Get<BXLabelledTextBox>("TextTimeout").Text = "20");
                    c.Ui(() => c.Get<BXLabelledTextBox>("TextTwoDigitYearMax").Text = "49");
                    // Refused although 49 is numeric, while 2049 is accepted below.
                    c.Click("OKMenuItem");
                    c.Ui(() => c.Get<BXLabelledTextBox>("TextTwoDigitYearMax").Text = "2049");
                    c.Ui(() => c.Get<ComboBox>("ComboBoxWindowLayout").SelectedItem = "Desktop Fullscreen");
                    c.Ui(() => c.Get<CheckBox>("CheckBoxTesterMode").Checked = true);
                    // All inputs are valid now, so this OK saves and ends the program.
                    c.Click("OKMenuItem");

                    Assert.Equal(new[] { L.PleaseEnterAValidServerURL, L.PleaseSelectLanguage, L.PleaseSetValidNumericDataForTimeout, L.PleaseSetValidNumericDataForTwoDigitYearMax, L.SuccessfullySavedSettings }, c.Messages);
                }
                // The checked tester mode is stored as Y, and the numbers are stored as text.
                Assert.Equal(new[] { url, "DEMO_NORTH", "English", "Desktop Fullscreen", "Y", "20", "2049" },
                    new[] { p.Settings.ServerURL, p.Settings.Database, p.Settings.Language, p.Settings.WindowLayout, p.Settings.TesterMode, p.Settings.Timeout, p.Settings.TwoDigitYearMax }.Select(s => s.Value));

                // A second program reads the saved settings back into its controls and fields.
                using (ConfigProgram c = new ConfigProgram())
                {
                    Assert.Equal(new object[] { url, "DEMO_NORTH", "English", "Desktop Fullscreen", true, "20", "2049" }, c.Ui(() => new object[] {
                        c.Get<BXLabelledTextBox>("TextServerURL").Text, c.Get<string>("myDatabaseName"), c.Get<ComboBox>("ComboBoxLanguage").SelectedItem,
                        c.Get<ComboBox>("ComboBoxWindowLayout").SelectedItem, c.Get<CheckBox>("CheckBoxTesterMode").Checked,
                        c.Get<BXLabelledTextBox>("TextTimeout").Text, c.Get<BXLabelledTextBox>("TextTwoDigitYearMax").Text }));

                    c.Ui(() => c.Get<ComboBox>("ComboBoxLanguage").SelectedItem = "Deutsch");
                    // Cancel ends the program with no message and without storing the language
                    // just chosen.
                    c.Click("CancelMenuItem");
                    Assert.Empty(c.Messages);
                }
                Assert.Equal("English", p.Settings.Language.Value);
            }
        }

        private static object Field(object owner, string name)
        {
            // Only non-public instance fields of the runtime type are found. A wrong name makes
            // GetField return null, so the call throws NullReferenceException.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The config program as Program.Main starts it (ConfigScreen, Application.Run), on a UI
        /// thread of its own. A timer on that thread closes each message box as it opens (they
        /// are modal) and keeps its text in Messages; OnDialog answers the server list dialog.
        /// </summary>
        private sealed class ConfigProgram : IDisposable
        {
            /// <summary>
            /// Filled on the UI thread by the timer, in the order the boxes open.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Used once: AnswerDialogs clears it before calling it.
            /// </summary>
            public Action<Form> OnDialog;
            private ConfigScreen myScreen;
            private readonly Thread myUiThread;

            public ConfigProgram()
            {
                // Lets the constructor wait until the screen is shown or the UI thread has failed.
                ManualResetEvent shown = new ManualResetEvent(false);
                myUiThread = new Thread(() =>
                {
                    try
                    {
                        // Created on the UI thread, so its ticks come from that thread's message
                        // loop, which keeps running while a modal box is open.
                        System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 100 };
                        dialogs.Tick += (s, e) => AnswerDialogs();
                        dialogs.Start();
                        myScreen = new ConfigScreen();
                        myScreen.Shown += (s, e) => shown.Set();
                        Application.Run(myScreen);
                    }
                    finally
                    {
                        // Also set when the screen throws, so the constructor does not wait the
                        // full minute; the IsAlive check then reports the failure.
                        shown.Set();
                    }
                });
                // Windows Forms needs a single-threaded apartment. Making the thread background
                // lets the test process exit if the thread hangs.
                myUiThread.SetApartmentState(ApartmentState.STA);
                myUiThread.IsBackground = true;
                myUiThread.Start();
                // Fails if the screen took over a minute to show or its thread had already ended.
                Assert.True(shown.WaitOne(60000) && myUiThread.IsAlive, "the config screen did not open");
            }

            private void AnswerDialogs()
            {
                // Copied with ToList because closing a form changes OpenForms while it is being
                // looped over. The main screen and hidden forms are skipped.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != myScreen).ToList())
                {
                    // Message boxes are recognised by type name, and their text is read from a
                    // private field before they are closed.
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)Field(form, "msgbox_text"));
                        form.Close();
                    }
                    else if (form is ServerSelectScreen && OnDialog != null)
                    {
                        Action<Form> answer = OnDialog;
                        // Cleared before the call, so a dialog still open on later ticks is not
                        // answered twice.
                        OnDialog = null;
                        answer(form);
                    }
                }
            }

            public T Get<T>(string name)
            {
                // Reads the field without marshalling; callers wrap it in Ui when the value is a
                // control they use.
                return (T)Field(myScreen, name);
            }

            public T Ui<T>(Func<T> func)
            {
                // Invoke blocks until the delegate has run on the UI thread, then returns its
                // result.
                return (T)myScreen.Invoke(func);
            }

            public void Ui(Action action)
            {
                myScreen.Invoke(action);
            }

            /// <summary>
            /// Types into the server URL box and leaves it (its validation runs).
            /// </summary>
            public void Type(string url)
            {
                Ui(() =>
                {
                    BXLabelledTextBox box = Get<BXLabelledTextBox>("TextServerURL");
                    box.Text = url;
                    // Setting Text does not raise Validating, which needs a focus change, so the
                    // handler is called directly.
                    box.InnerTextBox_Validating(null, new CancelEventArgs());
                });
            }

            /// <summary>
            /// Clicks a button or menu item; OK and Cancel end the program.
            /// </summary>
            public void Click(string name)
            {
                Ui(() =>
                {
                    object control = Field(myScreen, name);
                    // Any other control type throws InvalidCastException.
                    if (control is MenuItem) ((MenuItem)control).PerformClick(); else ((Button)control).PerformClick();
                });
            }

            public void Dispose()
            {
                // OK or Cancel may already have closed and disposed the screen, and Invoke on a
                // disposed form would throw.
                if (!myScreen.IsDisposed)
                {
                    Ui(() => myScreen.Close());
                }
                // Fails the test if the UI thread is still running after ten seconds.
                Assert.True(myUiThread.Join(10000), "the config program did not end");
            }
        }
    }
}
