/*
 * Runs the installer's Install, Commit and Uninstall in order on one shared state table, then
 * checks that its Installers collection holds no nested installers.
 */
using System.Collections;
using TalviVelInstallDLL;
using Xunit;

namespace Warehouse.Tests
{
    public class InstallerTests
    {
        [Fact]
        public void WithoutActiveSyncInstallAndUninstallLeaveNothingToDo()
        {
            var installer = new MSIInstaller();
            var state = new Hashtable();

            installer.Install(state);
            installer.Commit(state);
            installer.Uninstall(state);

            Assert.Empty(installer.Installers);
        }
    }
}
