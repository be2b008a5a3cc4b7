using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using BXMobileLMSClient.Demo;
using MelneTor.Events;
using TalviVel.Screens;
using Xunit;

namespace Warehouse.Tests
{
    public class CustomizationTests
    {
        /// <summary>
        /// Name of the demo user query for the screen's OK event; the debug summary lists the event
        /// under this same name.
        /// </summary>
        private const string QUERY = "BXMobileWH9_QueryStocksScreen_OK_clicked";

        /// <summary>
        /// Starts a logged-in program and opens the stock query from the main menu; the assist
        /// setting is written before the program starts.
        /// </summary>
        private static ProgramHarness OpenQueryStocks(bool assist = false)
        {
            ProgramHarness program = new ProgramHarness();
            program.Settings.CustomizationAssist.Value = assist ? "Y" : "N";
            program.StartAndLogin();
            program.PressMenuButton("OnButtonQueryStocksPressed");
            program.WaitFor("QueryStocksScreen");
            return program;
        }

        [Fact]
        public void TheCustomFieldShowsTheUserQuerysAnswerForTheTypedItemAndAssistModeListsTheEvent()
        {
            using (ProgramHarness program = OpenQueryStocks(true))
            {
                program.SetField("TextItem", "I001");
                program.Click("OK");
                // OK runs the query for I001, and its answer lands in the custom field U_ItemInfo.
                Assert.Equal("Hex bolt M8", program.GetField("U_ItemInfo"));
                program.SetField("TextItem", "B001");
                program.Click("OK");
                Assert.Equal("Sealant cartridge", program.GetField("U_ItemInfo"));
                // Success goes on with the screen's own OK: the stocks of B001 are listed.
                Assert.Equal("01-A01", program.GetField("DataRepeater", "UIBinLocationCode", 1));
                // The screen's customization info holds exactly one custom sort for the stocks
                // list, on OnHandQuantity.
                Assert.Equal("OnHandQuantity", program.Screen.PageCustomizationInfo.CustomSortingMethods["DataRepeater"].Single().Field1);

                string summary = program.Ui(() =>
                {
                    string text = null;
                    // The timer runs on the UI thread and waits for the dialog the debug button
                    // opens. It then copies the dialog's TextSummary and closes it, stopping
                    // itself first so it acts only once. The summary is read after the click has
                    // returned.
                    Timer close = new Timer { Interval = 300 };
                    close.Tick += (s, e) =>
                    {
                        Form dialog = Application.OpenForms.OfType<CustomizationDebugInfoDialog>().FirstOrDefault();
                        if (dialog == null) return;
                        close.Stop();
                        text = dialog.Controls.Find("TextSummary", true)[0].Text;
                        dialog.Close();
                    };
                    close.Start();
                    ((Button)program.Screen.Controls.Find("ButtonCustomizationDebug", true)[0]).PerformClick();
                    return text;
                });
                // The summary lists field values as $[name] = value and each event with True or
                // False; here the OK event is True and Load is False.
                Assert.Contains("$[TextItem] = B001", summary);
                Assert.Contains("$[BinLocationStocksCount] = 2", summary);
                Assert.Contains(QUERY + " : True", summary);
                Assert.Contains("BXMobileWH9_QueryStocksScreen_Load : False", summary);
            }
        }

        /// <summary>
        /// The event's user query at the stand-in answers with the result type and the item's name
        /// as message; the screen's event goes on or stops as the type says, showing the message.
        /// </summary>
        [Fact]
        public void ResultTypesDecideWhetherTheEventGoesOnAndWhatIsShown()
        {
            using (ProgramHarness program = OpenQueryStocks())
            {
                LMSDemoDB.DemoUserQuery query = LMSDemoDB.Me.DB.UserQueries.Single(q => q.Name == QUERY);
                Dictionary<string, string> columns = query.Columns;
                // myMessageTrap is private to MainForm and is set by reflection to answer message
                // boxes; Cancel makes a Yes/No box answer No, as the run after it shows.
                FieldInfo trap = typeof(MainForm).GetField("myMessageTrap", BindingFlags.NonPublic | BindingFlags.Instance);
                try
                {
                    program.SetField("TextItem", "I001");
                    // run installs an answer, clears earlier messages and calls the OK event's
                    // customization on the UI thread. It returns whether the event goes on.
                    Func<Dictionary<string, string>, bool> run = answer =>
                    {
                        query.Columns = answer;
                        program.ClearMessages();
                        EventsBase events = ((LMSScreenBase)program.Screen).AppLogicEventHandler;
                        return program.Ui(() => events.Customization_Event("QueryStocksScreen", "OK_clicked", program.Screen));
                    };
                    // withMessage builds an answer whose ResultType is '=' followed by the type
                    // name and whose Message column is ItemName, so item I001 yields Hex bolt M8
                    // as the message.
                    Func<string, Dictionary<string, string>> withMessage = resultType => new Dictionary<string, string> { { "ResultType", "=" + resultType }, { "Message", "ItemName" } };
                    foreach (string[] expected in new[] {
                        new[] { "Error", "False", "Error: Hex bolt M8" }, new[] { "ErrorWithMessageBox", "False", "Error: Hex bolt M8" },
                        new[] { "Success", "True", null }, new[] { "SuccessWithWarningText", "True", "Information: Hex bolt M8" },
                        new[] { "SuccessWithWarningMessageBox", "True", "Information: Hex bolt M8" },
                        new[] { "SuccessWithInformationText", "True", "Information: Hex bolt M8" },
                        new[] { "SuccessWithInformationMessageBox", "True", "Information: Hex bolt M8" }, new[] { "YesNoMessageBox", "True", null } })
                    {
                        // Checked together, so that a refused or timed-out query shows its message.
                        Assert.Equal(new object[] { expected[0], bool.Parse(expected[1]), expected[2] }, new object[] { expected[0], run(withMessage(expected[0])), program.LastMessage == null ? null : program.LastMessage.Trim() });
                    }

                    // A Yes/No box answered No stops the event.
                    trap.SetValue(program.Form, Enum.Parse(trap.FieldType, "Cancel"));
                    Assert.False(run(withMessage("YesNoMessageBox")));
                    // Set back to Ok so that the later runs are not answered No.
                    trap.SetValue(program.Form, Enum.Parse(trap.FieldType, "Ok"));

                    // An error without a message goes on, with the answer's field values written.
                    Assert.True(run(new Dictionary<string, string> { { "ResultType", "=Error" }, { "U_ItemInfo", "ItemName" } }));
                    // With no Message column, the field mapping of U_ItemInfo to ItemName is still
                    // applied to the screen.
                    Assert.Equal("Hex bolt M8", program.GetField("U_ItemInfo"));
                    Assert.Null(program.LastMessage);

                    // No row for the item: the event goes on, nothing is shown.
                    program.SetField("TextItem", "NOSUCHITEM");
                    // Without a matching row, even an Error answer lets the event go on.
                    Assert.True(run(withMessage("Error")));
                    Assert.Null(program.LastMessage);

                    // A query the server fails on stops the event with the server's error.
                    LMSDemoDB.Me.DB.UserQueries.Remove(query);
                    Assert.False(run(withMessage("Success")));
                    Assert.Contains("User query " + QUERY + " does not exist.", program.LastMessage);
                }
                finally
                {
                    // Runs even when an assert fails, because the trap, the query's columns and
                    // the query list are reached through static or shared objects that later tests
                    // see.
                    trap.SetValue(program.Form, Enum.Parse(trap.FieldType, "Ok"));
                    query.Columns = columns;
                    if (!LMSDemoDB.Me.DB.UserQueries.Contains(query))
                        LMSDemoDB.Me.DB.UserQueries.Add(query);
                }
            }
        }
    }
}
