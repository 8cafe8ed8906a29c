/*
 * Runs the app-server end dialog as the installer would, against a settings key and an install
 * folder that belong to one test, then checks what it left behind: rewritten placeholders, service
 * entries under the local machine's services key, the log and the completion markers. The
 * constructor uninstalls the four services first, so each test starts with none registered.
 * RunDialog runs the dialog's message loop and closes any other form that opens during it.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Jalvelin.Common;
using Microsoft.Win32;
using Xunit;

namespace BMSInstallHelpers.Tests
{
    public class DlgAppSvrEndTests : IDisposable
    {
        private static readonly string[] Services = { "BMS.BedManagerService", "BMS.ServiceHost", "BMS.VI.ServiceHost", "BMS.SecurityHost" };
        /// <summary>
        /// A new GUID for each instance keeps the settings of each test apart, and Dispose deletes
        /// the whole subtree.
        /// </summary>
        private readonly string keyPath = @"Software\BMS\InstallerTests\" + Guid.NewGuid().ToString("N");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bmsinst-" + Guid.NewGuid().ToString("N"));
        private readonly HAR_Registry reg;

        /// <summary>
        /// xUnit builds an instance for each test, so this runs before every test. PreInstComplete
        /// is set to "1" so that AssertCompleted can show the dialog cleared it.
        /// </summary>
        public DlgAppSvrEndTests()
        {
            foreach (string service in Services)
                new HAR_ServiceCtlMgr().UninstallService(service);
            Directory.CreateDirectory(folder);
            reg = new HAR_Registry(keyPath);
            reg.SetStringValue("PreInstComplete", "1");
        }

        /// <summary>
        /// The false argument lets a missing key pass without an exception, and the recursive
        /// delete removes every file the test wrote.
        /// </summary>
        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
            Directory.Delete(folder, true);
        }

        private string Write(string relative, string text)
        {
            string path = Path.Combine(folder, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// OpenSubKey gives null for a service with no entry, which the last test relies on.
        /// </summary>
        private static RegistryKey Service(string name)
        {
            return Registry.LocalMachine.OpenSubKey(HAR_ServiceCtlMgr.ServicesKey + "\\" + name);
        }

        /// <summary>Shows the dialog as the installer does; says whether it raised a message box, which is answered.</summary>
        private bool RunDialog()
        {
            // A readonly field cannot be passed by ref outside the constructor, hence the local
            // copy.
            HAR_Registry objReg = reg;
            bool message = false;
            // A Windows Forms timer ticks on the thread running Application.Run. Every 200 ms it
            // closes each open form other than the dialog and records that one appeared.
            var dismiss = new Timer { Interval = 200 };
            dismiss.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is Dlg_AppSvrEnd)).ToList())
                {
                    message = true;
                    box.Close();
                }
            };
            dismiss.Start();
            Application.Run(new Dlg_AppSvrEnd(ref objReg));
            dismiss.Dispose();
            return message;
        }

        /// <summary>
        /// The same end check passes in all three tests, including the run without a destination
        /// folder.
        /// </summary>
        private void AssertCompleted()
        {
            Assert.Equal("", reg.GetStringValue("PreInstComplete"));
            Assert.StartsWith("COMPLETE - ", reg.GetStringValue("AppSvrInstLastRun"));
        }

        [Fact]
        public void UpdatesEveryConfigFileRegistersTheServicesAndLogs()
        {
            reg.SetStringValue("DestinationFolder", folder);
            reg.SetStringValue("SQLName", "sqlbox");
            reg.SetStringValue("ServerName", "appbox");
            reg.SetStringValue("ServerPort", "17000");
            reg.SetStringValue("BMSServiceAccount", @"dom\bmssvc");
            // The password is stored the way the installer example stores it: DPAPI-protected for
            // the current user and Base64-encoded. The service entries below must hold it
            // decrypted.
            reg.SetStringValue("BMSServiceAccountPwd", Convert.ToBase64String(
                ProtectedData.Protect(Encoding.UTF8.GetBytes("s3cret"), null, DataProtectionScope.CurrentUser)));
            // The non-ASCII note must come back unchanged, so the rewrite has to keep the file's
            // text intact.
            string xml = Write("connections.xml", "<c sql=\"@SQL_SERVER_NAME\" svc=\"@SVCS_ENDPOINT_PORT\" sec=\"@SEC_ENDPOINT_PORT\" note=\"Zürich\"/>");
            string config = Write(@"Bin/BMS.ServiceHost.exe.config", "<a smtp=\"@SMTP_HOST\" port=\"@ENDPOINT_PORT\" acct=\"@SVC_ACCT_NAME\"/>");
            string jalvelin = Write(@"Bin/Site/site.jalvelin", "audit=@AUDIT_SVR:@AUDIT_PORT mdws=@MDWS_VER rpt=@REPORT_SVC_URL");
            // Only @SQL_SERVER_NAME is rewritten here; no setting replaces @SQL_CREDENTIAL.
            string bat = Write("setup.bat", "sqlcmd -S @SQL_SERVER_NAME -U @SQL_CREDENTIAL");
            // The StartsWith check below shows that the dialog appends to an existing log.
            Write("ApplicationServer.log", "earlier run\n");

            // False means no other form opened while every setting was present.
            Assert.False(RunDialog());

            Assert.Equal("<c sql=\"sqlbox\" svc=\"appbox:17000\" sec=\"21706\" note=\"Zürich\"/>", File.ReadAllText(xml));
            Assert.Equal(@"<a smtp=""localhost"" port=""17000"" acct=""dom\bmssvc""/>", File.ReadAllText(config));
            Assert.Equal("audit=appbox:17000 mdws=false rpt=http://sqlbox:90/ReportServer/ReportService2005.asmx", File.ReadAllText(jalvelin));
            Assert.Equal("sqlcmd -S sqlbox -U @SQL_CREDENTIAL", File.ReadAllText(bat));
            foreach (string service in Services)
                using (RegistryKey key = Service(service))
                {
                    Assert.Equal(service, key.GetValue("DisplayName"));
                    Assert.Equal(@"dom\bmssvc", key.GetValue("ObjectName"));
                    Assert.Equal("s3cret", key.GetValue("Password"));
                    Assert.Equal(3, key.GetValue("Start"));
                }
            using (RegistryKey key = Service("BMS.VI.ServiceHost"))
                Assert.Equal(folder + @"\Bin\BMS\BMS.VI.ServiceHost.exe", key.GetValue("ImagePath"));
            string log = File.ReadAllText(Path.Combine(folder, "ApplicationServer.log"));
            Assert.StartsWith("earlier run\nUpdating configuration files\nDestination folder defined as: " + folder + "\n", log);
            Assert.Contains("Processing: " + config, log);
            AssertCompleted();
        }

        [Fact]
        public void UsesDefaultsForEmptySettingsAndLeavesRegisteredServicesAlone()
        {
            reg.SetStringValue("DestinationFolder", folder);
            string xml = Write("connections.xml", "@SQL_SERVER_NAME @SVCS_ENDPOINT_PORT @AUDIT_SVR:@AUDIT_PORT @ENDPOINT_PORT @SMTP_HOST @NUMI_SVR "
                + "@REPORT_SVC_URL @SUPER_USER_LIST| @MDWS_URL");
            // This registration made beforehand, with a different image path, must survive the run
            // untouched.
            new HAR_ServiceCtlMgr().InstallService("/old/BMS.ServiceHost.exe", "BMS.BedManagerService", "BMS.BedManagerService");

            RunDialog();

            // Empty settings fall back to localhost and 16050, the report URL is built from the
            // SQL host, and the empty super-user list leaves only the bar.
            Assert.Equal("localhost localhost:16050 localhost:16050 16050 localhost metricsrv01.example "
                + "http://localhost:90/ReportServer/ReportService2005.asmx | localhost", File.ReadAllText(xml));
            using (RegistryKey key = Service("BMS.BedManagerService"))
                Assert.Equal("/old/BMS.ServiceHost.exe", key.GetValue("ImagePath"));
            using (RegistryKey key = Service("BMS.SecurityHost"))
            {
                // With no account set, the service runs as LocalSystem.
                Assert.Equal(folder + @"\Bin\SecurityHost.exe", key.GetValue("ImagePath"));
                Assert.Equal("LocalSystem", key.GetValue("ObjectName"));
            }
            AssertCompleted();
        }

        [Fact]
        public void WithoutDestinationFolderSaysSoAndOnlyCompletes()
        {
            // True: without DestinationFolder another form opens, nothing is registered or logged,
            // and the run is still marked complete.
            Assert.True(RunDialog());

            Assert.All(Services, s => Assert.Null(Service(s)));
            Assert.False(File.Exists(Path.Combine(folder, "ApplicationServer.log")));
            AssertCompleted();
        }
    }
}
