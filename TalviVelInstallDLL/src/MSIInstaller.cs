/*
 * Copies staged files from a TEMP\BXMobileWH9 folder under the system directory into a BXMobileWH9
 * folder inside the ActiveSync install directory. It then runs the device application manager
 * (CEAPPMGR.EXE) on an INI file and waits for it to finish. On uninstall it deletes that folder's
 * files and the folder itself. BeforeInstall fills the installPath and appMgrPath fields before it
 * queues RunInstallerTask, which reads them on a pool thread. BeforeInstall then blocks on an
 * event until the task signals it.
 */
namespace TalviVelInstallDLL
{
    using System.Configuration.Install;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Diagnostics;
    using System.Threading;
    using Microsoft.Win32;

    [RunInstaller(true)]
    public class MSIInstaller : Installer
    {
        /// <summary>
        /// The default value of this registry key holds the full path of the application manager
        /// executable, which BeforeInstall reads.
        /// </summary>
        private const string CEAPPMGR_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\CEAPPMGR.EXE";
        private const string ACTIVESYNC_INSTALL_PATH = @"SOFTWARE\Microsoft\Windows CE Services";
        private const string INSTALLED_DIR = "InstalledDir";
        private const string CEAPPMGR_EXE_FILE = "CEAPPMGR.EXE";
        private const string CEAPPMGR_INI_FILE_BXMOBILEWH = "BXMobileWH9Install.ini";
        private const string CEAPPMGR_INI_FILE_NET = "NETCFv35Install.ini";
        private const string CEAPPMGR_INI_FILE_NETMSG = "NETCFv35MessagesInstall.ini";
        private const string APP_SUBDIR = @"\BXMobileWH9";
        /// <summary>
        /// The staging folder whose files are copied; for a system directory of C:\Windows\system32
        /// it becomes C:\Windows\system32\TEMP\BXMobileWH9.
        /// </summary>
        private string TEMP_PATH = System.Environment.SystemDirectory + "\\TEMP\\BXMobileWH9";

        // Need to make these protected so that derived classes can access
        // them.
        protected string installPath = null;
        /// <summary>
        /// Both fields stay null until BeforeInstall sets them, so RunInstallerTask must only run
        /// after that point.
        /// </summary>
        protected string appMgrPath = null;

        private System.ComponentModel.IContainer components = null;

        public MSIInstaller()
        {
            InitializeComponent();
            // The install and uninstall handlers are attached only when this check returns true;
            // otherwise the base Installer runs without them.
            if (IsActiveSyncInstalled())
            {
                BeforeInstall += new InstallEventHandler(MSIInstaller_BeforeInstall);
                AfterInstall += new InstallEventHandler(MSIInstaller_AfterInstall);
                BeforeUninstall += new InstallEventHandler(MSIInstaller_BeforeUninstall);
            }
        }

        /// <summary>
        /// Bundles the completion event and INI file name into the single object that a
        /// WaitCallback can receive.
        /// </summary>
        public class InstallParams
        {
            private AutoResetEvent reset;
            private String strIniFile;

            /// <summary>
            /// The worker always calls Set on this event and the installing thread waits on it, so
            /// a null event is rejected up front.
            /// </summary>
            public InstallParams(AutoResetEvent ev, String ini_file)
            {
                // we need a non null event.
                if (ev == null)
                    throw new System.Exception("Null reset event");

                this.reset       = ev;
                this.strIniFile = ini_file;
            }

            #region Properties

            public AutoResetEvent Reset
            {
                get { return this.reset; }
            }

            public String IniFile
            {
                get { return this.strIniFile; }
            }
            #endregion

        }

        // Task function.
        private void RunInstallerTask(Object iparam)
        {
            int SLEEP_INTERVAL = 0;
            InstallParams param = iparam as InstallParams;
            AutoResetEvent reset = param.Reset;


            // Need to put quotes around the path in case there's a space in there
            string iniFilePath = "\"" + Path.Combine(this.installPath, param.IniFile) + "\"";

            Process p = new Process();
            p.StartInfo.FileName = this.appMgrPath;
            p.StartInfo.Arguments = iniFilePath;
            p.Start();

                // Polls once per second until the application manager exits; its exit code is not
                // examined.
                while (!p.HasExited)
                {
                    SLEEP_INTERVAL = 1000;
                    Thread.Sleep(SLEEP_INTERVAL);
                }

            // Releases the WaitOne in BeforeInstall so the installation can continue.
            reset.Set();
        }

        protected bool IsActiveSyncInstalled()
        {
            return false;
        }

        
        protected string GetAppInstallDirectory()
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(ACTIVESYNC_INSTALL_PATH);

            if (rk == null)
            {
                throw new System.Exception ("ActiveSync is not installed.");
            }

            // If the InstalledDir value is missing, the null string concatenates as empty and the
            // result is just \BXMobileWH9.
            string learnInstallPath = (String)rk.GetValue(INSTALLED_DIR);
            string result =  learnInstallPath + APP_SUBDIR;

            rk.Close();

            return result;
        }
        
        // install-time params are set in the first install action
        protected void MSIInstaller_BeforeInstall(Object sender, InstallEventArgs e)
        {
            this.installPath = this.GetAppInstallDirectory();
            Directory.CreateDirectory(this.installPath);

            // Only top-level files are copied, and existing files are overwritten; a missing
            // staging folder makes GetFiles throw.
            foreach (String file in Directory.GetFiles(this.TEMP_PATH))
            {
                System.IO.File.Copy(file, Path.Combine(this.installPath, Path.GetFileName(file)), true);
            }

            RegistryKey rk = Registry.LocalMachine.OpenSubKey(MSIInstaller.CEAPPMGR_PATH);
            if (rk == null)
                throw new System.Exception("ActiveSync / Windows Mobile Device Center is not installed!");

            // Passing null to GetValue reads the key's default value.
            this.appMgrPath = (String)rk.GetValue(null);
            rk.Close();

            if (this.appMgrPath == null)
                throw new System.Exception("ActiveSync / Windows Mobile Device Center is not installed!");

            // The event starts unsignalled, so the WaitOne below blocks until the worker sets it.
            AutoResetEvent reset = new AutoResetEvent(false);

            InstallParams params1 = new InstallParams(reset, MSIInstaller.CEAPPMGR_INI_FILE_BXMOBILEWH);            
            //Queue the task.
            ThreadPool.QueueUserWorkItem(new WaitCallback(RunInstallerTask), params1);

            // Blocks the install thread until the application manager has exited and the task has
            // signalled.
            reset.WaitOne();
        }

        protected void MSIInstaller_AfterInstall(Object sender, InstallEventArgs e)
        {
            // we don't need to do anything AFTER installation
            // in this installer
        }

        protected void MSIInstaller_BeforeUninstall(Object sender, InstallEventArgs e)
        {
            string destDir = this.GetAppInstallDirectory();
            // Only top-level files are deleted, so the non-recursive Directory.Delete below throws
            // if any subdirectory remains.
            foreach (string file in Directory.GetFiles(destDir))
            {
                File.Delete(file);
            }

            Directory.Delete (destDir);

        }
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion


    }
}
