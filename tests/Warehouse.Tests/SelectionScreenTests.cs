/*
 * Drives the running program through a harness, one screen at a time: each click or menu press is
 * followed by WaitFor on the expected screen before any field is read or set. Each of the four
 * list pickers is checked in the same way: open it, pick a row, confirm with OK, then read the
 * field. The bin attribute pick is also checked in the demo database after saving. The business
 * place pick is also checked against the employee that the login produces.
 */
using MelneTor;
using Xunit;

namespace Warehouse.Tests
{
    public class SelectionScreenTests
    {
        /// <summary>
        /// The warehouse and UoM selections of the goods receipt lines, the generic selection of a
        /// customized pick-list field and, for an employee without a branch, the business place
        /// selection of the login: each opens from its field's list button and its pick lands in
        /// the field.
        /// </summary>
        [Fact]
        public void WarehouseUoMGenericAndBusinessPlaceSelectionsReturnThePickToTheirField()
        {
            // The using block disposes the harness even when an assertion throws part way through.
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonGoodsReceiptPressed");
                program.WaitFor("GoodsReceiptScreen");
                program.Click("OK");
                program.WaitFor("GoodsReceiptLinesScreen");
                // ClickType.List presses the field's list button rather than typing into the
                // field.
                program.Click("TextWarehouse", BXMobileTester.ClickType.List);
                program.WaitFor("WarehouseSelectionScreen");
                // Every picker selects row 2 of its repeater, so each asserted value is what the
                // demo data holds in that row.
                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("GoodsReceiptLinesScreen");
                Assert.Equal("02", program.GetField("TextWarehouse"));
                program.SetField("TextItem", "I001");
                program.Click("TextUoM", BXMobileTester.ClickType.List);
                program.WaitFor("UoMSelectionScreen");
                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("GoodsReceiptLinesScreen");
                Assert.Equal("BOX", program.GetField("TextUoM"));
                // Two Back steps unwind lines, then receipt, to the main menu, where the next
                // section starts.
                program.Option("Back");
                program.WaitFor("GoodsReceiptScreen");
                program.Option("Back");
                program.WaitFor("MainMenuScreen");

                program.PressMenuButton("OnButtonBinAttributesPressed");
                program.WaitFor("BinAttributesScreen");
                program.SetField("TextBinLocation", "01-A02");
                program.Click("U_PickClass", BXMobileTester.ClickType.List);
                program.WaitFor("GenericSelectionScreen");
                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("BinAttributesScreen");
                Assert.Equal("B", program.GetField("U_PickClass"));
                program.Click("OK");
                // Reading the demo database proves OK stored the pick, not just displayed it.
                Assert.Equal("B", BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.BinLocationUserFields["01-A02"]["U_PickClass"]);
                program.Option("Back");
                program.WaitFor("MainMenuScreen");
                // OK on the main menu leads back to the login screen for the last section.
                program.Click("OK");

                program.WaitFor("LoginScreen");
                program.SetField("TextUser", "3333");
                program.Click("ComboBoxBusinessPlace", BXMobileTester.ClickType.List);
                program.WaitFor("BusinessPlaceSelectionScreen");
                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("LoginScreen");
                Assert.Equal("South depot", program.GetField("ComboBoxBusinessPlace"));
                program.SetField("TextPassword", "rover");
                program.Click("OK");
                program.WaitFor("MainMenuScreen");
                // BranchId 2 shows the login applied the business place picked from the list.
                Assert.Equal(2, AppLogic.Me.Employee.BranchId);
            }
        }
    }
}
