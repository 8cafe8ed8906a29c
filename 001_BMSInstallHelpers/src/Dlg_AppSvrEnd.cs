/*
 * Finalizes an application server install from settings held in the registry wrapper passed to the
 * constructor. After the constructor starts timer1, the first tick fills @-tokens in the
 * destination folder's connections.xml, *.config, *.jalvelin and *.bat files with registry values
 * or built-in defaults, then registers four Windows services. It then appends its progress text to
 * a log file, records completion in the registry and closes the dialog. Boolean flags make each
 * stage run once and let the timer stop after that tick. Every progress line goes through
 * _UpdateMessageSink into rtbTaskStatus, whose text later becomes the log.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Jalvelin.Common;
using System.IO;
using System.DirectoryServices.AccountManagement;
using System.ServiceProcess;
using System.Threading;


namespace BMSInstallHelpers
{
    /// <summary>
    /// 	This class finalizes the application server: it updates configuration files and installs the services
    /// </summary>
    public partial class Dlg_AppSvrEnd : Form
    {
        #region private constants

        private const string REGVAL_INSTALL_RESULT  = "InstallationResultCode";
        
        /// <summary>
        /// Names of values read through m_objReg; the token cases in _UpdateConfigFiles fall back
        /// to a default when the string value is empty or the DWORD is 0.
        /// </summary>
        private const string REGVAL_SVR_NAME        = "ServerName";
        private const string REGVAL_SVR_PORT        = "ServerPort";
        private const string REGVAL_SMTP_HOST       = "SMTPHost";
        private const string REGVAL_USER_PRINC      = "UserPrincipal";

        /// <summary>
        /// Of these, BMSServiceAccount and its encrypted password decide how services are
        /// installed, and WinServiceAcct is the fallback for the super user list.
        /// </summary>
        private const string REGVAL_BMS_SERV_ACCT   = "BMSServiceAccount";
        private const string REGVAL_BMS_SERV_PWD    = "BMSServiceAccountPwd";
        private const string REGVAL_WIN_SERV_ACCT   = "WinServiceAcct";
        private const string REGVAL_WIN_SERV_PWD    = "WinServiceAcctPwd";
        private const string REGVAL_USE_SAME_ACCT   = "ServicesShareAcct";

        private const string REGVAL_CREATE_USER     = "CreateLocalUser";
        private const string REGVAL_LOCATION        = "Location";

        private const string REGVAL_SQL_SVR_NAME    = "SQLName";
        private const string REGVAL_DEST_FOLDER     = "DestinationFolder";
        private const string REGVAL_RPT_WEB_SERV    = "ReportServicesUrl";
        private const string REGVAL_SU_LIST         = "SuperUsersList";
        /// <summary>
        /// When the dialog finishes, PreInstComplete is deleted and AppSvrInstLastRun is written.
        /// </summary>
        private const string REGVAL_PRE_INSTALL_DONE  = "PreInstComplete";
        private const string REGVAL_APP_SVR_LAST_RUN  = "AppSvrInstLastRun";
        private const string REGVAL_MDWS_URL          = "MDWSWebServicesURL";
        private const string REGVAL_MDWS_VER          = "MDWSVersion";
        private const string REGVAL_NUMI_SVR        = "NumiServerName";

        /// <summary>
        /// Stands in for a ServerPort DWORD of 0, so an unset port yields 16050 in every port
        /// token.
        /// </summary>
        private const uint DEF_SVR_PORT_VAL         = 16050;
        /// <summary>
        /// Start-type codes as the Windows service control manager numbers them; only the
        /// demand-start value is passed below, together with an explicit account.
        /// </summary>
        private const int SERVICE_AUTO_START        = 2;
        private const int SERVICE_DEMAND_START      = 3;

        private const string DEF_SMTP_HOST_VAL      = "localhost";
        private const string DEF_SERV_PRINC_VAL     = "host/localhost";
        private const string DEF_USER_PRINC_VAL     = "zzzzzzsvcuser@domain";
        private const string DEF_SQL_SVR_VAL        = "localhost";
        private const string DEF_NUMI_SVR_VAL         = "metricsrv01.example";

        /// <summary>
        /// Shown as the window title in place of the designer text.
        /// </summary>
        private const string APP_NAME               = "Bed Management System - Installation Wizard";

        #endregion private constants

        #region private member objects

        /// <summary>
        /// Each matched file is searched for these tokens in this order. Only tokens with a case in
        /// _UpdateConfigFiles are replaced; any other token here is found but stays in the text.
        /// </summary>
        private string[] m_Tokens = new string[] { "@SQL_SERVER_NAME",
                                                   "@SVCS_ENDPOINT_PORT",
                                                   "@REPORT_SVC_URL",
                                                   "@AUDIT_SVR",
                                                   "@AUDIT_PORT",
                                                   "@SVC_PRINCIPLE_HOST",
                                                   "@SUPER_USER_LIST",
                                                   "@SMTP_HOST",
                                                   "@SQL_CREDENTIAL", 
                                                   "@WMI_EXE_PATH", 
                                                   "@SQL_WMI_JOB_LOG_PATH", 
                                                   "@SQL_FULL_JOB_LOG_PATH", 
                                                   "@SQL_INC_JOB_LOG_PATH",
                                                   "@USER_PRINCIPLE_HOST",
                                                   "@SVC_ACCT_NAME",
                                                   "@ENDPOINT_PORT",
                                                   "@SEC_ENDPOINT_PORT",
                                                   "@MDWS_URL",
                                                   "@MDWS_VER",
                                                   "@NUMI_SVR"
        };

        /// <summary>
        /// Installed in array order. The first argument is the executable's file name under Bin or
        /// Bin\BMS, the second the service name that is checked for and registered.
        /// </summary>
        private BMS_SERVICES[] m_Services = new BMS_SERVICES[] { 
                                                            new BMS_SERVICES("BMS.ServiceHost.exe", "BMS.BedManagerService"),
                                                            new BMS_SERVICES("WinServiceHost.exe", "BMS.ServiceHost"),
                                                            new BMS_SERVICES("BMS.VI.ServiceHost.exe", "BMS.VI.ServiceHost"),
                                                            new BMS_SERVICES("SecurityHost.exe", "BMS.SecurityHost")
        };

        private int m_SvcsEndpointPort = 16050; // No longer used
        private int m_SecureSvcsEndpointPort = 21706;
        private HAR_Registry m_objReg;
        /// <summary>
        /// These flags are the state of timer1_Tick and are set in order: started, file changes
        /// completed, services installed, all tasks completed.
        /// </summary>
        private bool m_FileModsStarted = false;
        private bool m_FileModsCompleted = false;
        private bool m_SvcsInstalledComplete = false;
        private bool m_AllTasksCompleted = false;
        /// <summary>
        /// Decrypts BMSServiceAccountPwd just before it is handed to the service installer.
        /// </summary>
        private HAR_StringEncrypter m_Encrypt = new HAR_StringEncrypter();
        #endregion private member objects

        #region public constructors

        /// <summary>
        /// Keeps a reference to the caller's registry wrapper; nothing here assigns to the ref
        /// parameter itself.
        /// </summary>
        public Dlg_AppSvrEnd( ref HAR_Registry objReg )
        {
            InitializeComponent();
            this.Text = APP_NAME;
            m_objReg = objReg;
            // Blocks the calling thread for two seconds before the dialog can be shown.
            Thread.Sleep( 2000 );
            _UpdateMessageSink( "Updating configuration files" );
            Application.DoEvents();
            // timer1 ticks every 2000 ms, so all work starts on the first tick, once the form is
            // shown and its message loop runs.
            timer1.Start();

        }

        #endregion public constructors

        #region private methods

        /// <summary>
        /// Appends one line and moves the caret to the last character so the box scrolls to it;
        /// Text is never empty here because a newline was just appended, so Length - 1 is at least
        /// 0.
        /// </summary>
        private void _UpdateMessageSink( string msg )
        {
            rtbTaskStatus.Text += string.Format("{0}\n", msg);

            rtbTaskStatus.SelectionLength = 0;
            rtbTaskStatus.SelectionStart = rtbTaskStatus.Text.Length - 1;
            rtbTaskStatus.ScrollToCaret();
        }


        /// <summary>
        /// Modifies config files found in path and below, 
        /// replacing tokens from registry values 
        /// </summary>
        /// <param name="path">String - full path to the starting folder</param>
        /// <param name="searchPattern">String - file search pattern, e.g. connections.xml</param>
        /// <returns>Integer - Number of files found and modified</returns>
        private int _UpdateConfigFiles(string path, string searchPattern)
        {
            _UpdateMessageSink( string.Format( "Entering _UpdateConfigFiles - {0} - {1}", path, searchPattern ) );
            int cnt = 0;
            // If the folder is missing, the method returns 0 at once and skips the closing message
            // and pause.
            if (Directory.Exists(path))
            {
                _UpdateMessageSink( string.Format( "Procesing {0} files in {1} and subdirectories", searchPattern, path ) );
                DirectoryInfo dirInfo = new DirectoryInfo(path);
                {
                    // Each file under path, in every subdirectory too, is read once and rewritten
                    // only when a token was found.
                    foreach( FileInfo fileInfo in dirInfo.GetFiles( searchPattern, SearchOption.AllDirectories ) )
                    {
                        bool fileChanged = false;
                        // A file keeps its own encoding: its byte order mark tells it, else
                        // UTF-8.
                        StreamReader sr = new StreamReader(fileInfo.FullName, new UTF8Encoding(false), true);
                        // Holds each token's replacement text; reused across tokens and files.
                        string tmpTxt = string.Empty;
                        string content = sr.ReadToEnd();
                        // Read only after ReadToEnd, because byte-order-mark detection happens on
                        // the first read; before that the reader reports the encoding it was
                        // given.
                        Encoding encoding = sr.CurrentEncoding;
                        sr.Close();

                        foreach (string token in m_Tokens)
                        {
                            // Presence test only; Replace then swaps every occurrence, so one
                            // token used several times in a file is filled in a single step.
                            if (content.IndexOf(token) >= 0)
                            {
                                switch (token)
                                {
                                    #region individual tokens
                                    case "@SQL_SERVER_NAME":
                                        fileChanged = true;
                                        // An empty SQLName becomes localhost.
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_SQL_SVR_NAME).Length > 0 ? m_objReg.GetStringValue(REGVAL_SQL_SVR_NAME) : "localhost";
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@SVCS_ENDPOINT_PORT":
                                        fileChanged = true;
                                        string svrName = m_objReg.GetStringValue(REGVAL_SVR_NAME).Length > 0 ? m_objReg.GetStringValue(REGVAL_SVR_NAME) : "localhost";
                                        // A ServerPort of 0 falls back to DEF_SVR_PORT_VAL.
                                        uint svrport = m_objReg.GetDWORDValue(REGVAL_SVR_PORT) > 0 ? m_objReg.GetDWORDValue(REGVAL_SVR_PORT) : DEF_SVR_PORT_VAL;

                                        // E.g. ServerName "appsrv" with ServerPort 0 gives
                                        // "appsrv:16050"; with both unset, "localhost:16050".
                                        tmpTxt = string.Format("{0}:{1}", svrName, svrport);
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@REPORT_SVC_URL":
                                        fileChanged = true;
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_RPT_WEB_SERV);
                                        if( tmpTxt.Length == 0 )
                                        {
                                            string webSvr = m_objReg.GetStringValue(REGVAL_SQL_SVR_NAME).Length > 0 ? m_objReg.GetStringValue(REGVAL_SQL_SVR_NAME) : "localhost";
                                            // The report server's own port: ServerPort is the services' endpoint port.
                                            uint port = 90;
                                            tmpTxt = string.Format("http://{0}:{1}/ReportServer/ReportService2005.asmx", webSvr, port);
                                        }
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@AUDIT_SVR":
                                        fileChanged = true;
                                        // Same host rule as @SVCS_ENDPOINT_PORT, without the port.
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_SVR_NAME).Length > 0 ? m_objReg.GetStringValue(REGVAL_SVR_NAME) : "localhost";
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@AUDIT_PORT":
                                        fileChanged = true;
                                        // Same fallback as @ENDPOINT_PORT: 0 becomes "16050", any
                                        // other value is written as its decimal text.
                                        tmpTxt = m_objReg.GetDWORDValue(REGVAL_SVR_PORT) > 0 ? m_objReg.GetDWORDValue(REGVAL_SVR_PORT).ToString() : DEF_SVR_PORT_VAL.ToString();
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@SUPER_USER_LIST":
                                        fileChanged = true;
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_SU_LIST);
                                        // If SuperUsersList is empty, WinServiceAcct is used; if
                                        // that is empty too, the token is replaced by an empty
                                        // string.
                                        tmpTxt = tmpTxt.Length > 0 ? tmpTxt : m_objReg.GetStringValue(REGVAL_WIN_SERV_ACCT);
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@SMTP_HOST":
                                        fileChanged = true;
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_SMTP_HOST).Length > 0 ? m_objReg.GetStringValue(REGVAL_SMTP_HOST) : DEF_SMTP_HOST_VAL;
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@USER_PRINCIPLE_HOST":
                                        fileChanged = true;
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_USER_PRINC).Length > 0 ? m_objReg.GetStringValue(REGVAL_USER_PRINC) : "exampledom\\svcuser";
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@SVC_ACCT_NAME":
                                        fileChanged = true;
                                        // BMSServiceAccount here is the same value _InstallService
                                        // uses to choose the service account.
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_BMS_SERV_ACCT).Length > 0 ? m_objReg.GetStringValue(REGVAL_BMS_SERV_ACCT) : "exampledom\\svcuser";
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@ENDPOINT_PORT":
                                        fileChanged = true;
                                        // Comparing the text to "0" gives the same result as a > 0
                                        // test on the uint.
                                        tmpTxt = m_objReg.GetDWORDValue(REGVAL_SVR_PORT).ToString() != "0" ? m_objReg.GetDWORDValue(REGVAL_SVR_PORT).ToString() : DEF_SVR_PORT_VAL.ToString();
                                        content = content.Replace(token, tmpTxt);
                                        break;

                                    case "@SEC_ENDPOINT_PORT":
                                        {
                                            fileChanged = true;
											// Uses the fixed field, not the registry.
											content = content.Replace(token, m_SecureSvcsEndpointPort.ToString());
											break;
										}

									case "@MDWS_URL":
										fileChanged = true;
										// An empty MDWSWebServicesURL becomes the bare host name
										// localhost.
										tmpTxt = m_objReg.GetStringValue(REGVAL_MDWS_URL).Length > 0 ? m_objReg.GetStringValue(REGVAL_MDWS_URL) : "localhost";
										content = content.Replace(token, tmpTxt);
										break;

									case "@MDWS_VER":
										fileChanged = true;
										// The DWORD acts as a flag: 0 writes "false", any non-zero
										// value such as 3 writes "true".
										uint verVal = m_objReg.GetDWORDValue(REGVAL_MDWS_VER);
										string verBool = "false";
										if (verVal > 0)
											verBool = "true";
										content = content.Replace(token, verBool);
										break;
										
									case "@NUMI_SVR":
                                        fileChanged = true;
                                        // An empty NumiServerName becomes DEF_NUMI_SVR_VAL.
                                        tmpTxt = m_objReg.GetStringValue(REGVAL_NUMI_SVR).Length > 0 ? m_objReg.GetStringValue(REGVAL_NUMI_SVR) : DEF_NUMI_SVR_VAL;
                                        content = content.Replace(token, tmpTxt);
                                        break;
                                
										#endregion individual tokens
								}
                            }
                        }
                        // A file is rewritten only when a token with a case was found; other files
                        // keep their content and timestamps.
                        if (fileChanged)
                        {
                            _UpdateMessageSink( string.Format( "Processing: {0}", fileInfo.FullName ) );
                            cnt++;
                            // The old file is deleted first so the writer, opened in append mode,
                            // starts from an empty file instead of adding to the old text.
                            File.Delete(fileInfo.FullName);
                            // Written back in the encoding detected when reading.
                            StreamWriter sw = new StreamWriter(fileInfo.FullName, true, encoding);
                            sw.Write(content);
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
                // Lets pending window messages run after the whole tree is done, which repaints
                // the status box; a timer tick dispatched here finds m_FileModsStarted already
                // set.
                Application.DoEvents();
				_UpdateMessageSink("DONE modifying configuration files!");
				Thread.Sleep(1500);

			}
			// Counts rewritten files only; timer1_Tick ignores the result.
			return cnt;
		}

        

        /// <summary>
        /// Registers one service unless a service of that name already exists, and reports an
        /// install failure with the text of the last Windows error. Returns false only when an
        /// install call fails; an existing service counts as success and is left unchanged.
        /// </summary>
        private bool _InstallService( string serviceExe, string dispName )
        {
            bool retVal = true;
            HAR_ServiceCtlMgr objService = new HAR_ServiceCtlMgr();
            string path = string.Empty;

            // The two BMS-hosted services live one folder deeper: with DestinationFolder C:\BMS,
            // BMS.BedManagerService gives C:\BMS\Bin\BMS\BMS.ServiceHost.exe, while
            // BMS.SecurityHost gives C:\BMS\Bin\SecurityHost.exe.
            if (dispName == "BMS.BedManagerService" || dispName == "BMS.VI.ServiceHost")
            {
                path = string.Format("{0}\\Bin\\BMS\\{1}", m_objReg.GetStringValue(REGVAL_DEST_FOLDER), serviceExe);
            }
            else
            {
                path = string.Format("{0}\\Bin\\{1}", m_objReg.GetStringValue(REGVAL_DEST_FOLDER), serviceExe);
            }

            if (!objService.ServiceExists(dispName))
            {
                // With a BMSServiceAccount set, the service is installed for demand start under
                // that account with the decrypted password; otherwise the three-argument overload
                // is used.
                if (m_objReg.GetStringValue(REGVAL_BMS_SERV_ACCT).Length > 0)
                {
                    if (!objService.InstallService(path, dispName, dispName, SERVICE_DEMAND_START, m_objReg.GetStringValue(REGVAL_BMS_SERV_ACCT), m_Encrypt.DecryptString( m_objReg.GetStringValue(REGVAL_BMS_SERV_PWD) ) ))
                    {
                        _UpdateMessageSink(string.Format( objService.GetErrorCodeText(objService.GetLastWinError)));
                        retVal = false;
                    }
                }
                else if (!objService.InstallService(path, dispName, dispName))
                {
                    _UpdateMessageSink(string.Format( objService.GetErrorCodeText(objService.GetLastWinError )));
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Removes the named service through a new service control wrapper; the call's outcome is
        /// not checked.
        /// </summary>
        private void _UninstallService(string svcName)
        {
            HAR_ServiceCtlMgr objService = new HAR_ServiceCtlMgr();
            objService.UninstallService(svcName);
        }
        #endregion private methods

        #region event handlers

        /// <summary>
        /// Runs the whole finalization in one pass: file changes, then service installation, then
        /// logging and close. Each stage is guarded by its flag so it runs at most once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!m_FileModsStarted)
            {
                // Set before any work so a tick dispatched by Application.DoEvents inside
                // _UpdateConfigFiles does not start the file passes again.
                m_FileModsStarted = true;

                string path = m_objReg.GetStringValue(REGVAL_DEST_FOLDER);

                _UpdateMessageSink( string.Format( "Destination folder defined as: {0}", path ) );

                if (m_objReg.GetStringValue(REGVAL_DEST_FOLDER).Length > 0)
                {
                    _UpdateMessageSink( string.Format( "Updating XML config files in {0} path.", path ) );
                    // Four passes over the same tree, one per search pattern, each rewriting only
                    // files that hold tokens with a case.
                    _UpdateConfigFiles(m_objReg.GetStringValue(REGVAL_DEST_FOLDER), "connections.xml");

                    _UpdateMessageSink( string.Format( "Updating config config files in {0} path.", path ) );
                    _UpdateConfigFiles(m_objReg.GetStringValue(REGVAL_DEST_FOLDER), "*.config");

                    _UpdateMessageSink( string.Format( "Updating jalvelin config files in {0} path.", path ) );
                    _UpdateConfigFiles(m_objReg.GetStringValue(REGVAL_DEST_FOLDER), "*.jalvelin");

                    _UpdateMessageSink( string.Format( "Updating batch files in {0} path.", path ) );
                    _UpdateConfigFiles(m_objReg.GetStringValue(REGVAL_DEST_FOLDER), "*.bat");

                    m_FileModsCompleted = true;
                    _UpdateMessageSink( "All files have been updated" );
                }
                else
                {
                    // With no destination folder, the file and service stages are skipped and the
                    // completion step below runs at once.
                    MessageBox.Show( "Destination folder not defined!" );
                    m_AllTasksCompleted = true;
                }
            }
            // Reached in the same tick as the file passes, so services are installed right after
            // the files change.
            if (m_FileModsCompleted)
            {
                Thread.Sleep(1000);

                _UpdateMessageSink("Connecting to service control manager");

                if (!m_SvcsInstalledComplete)
                {
                    foreach (BMS_SERVICES svc in m_Services)
                    {
                        // The result is ignored, so every service in m_Services is attempted even
                        // if an earlier one fails.
                        _InstallService(svc.ServiceExecutable, svc.DisplayName);
                    }
                    m_SvcsInstalledComplete = true;
                    Thread.Sleep(1500);
                }

                m_AllTasksCompleted = true;
            }

            if (m_AllTasksCompleted)
            {
                // Stopped first so no further tick runs while the log and registry are written.
                timer1.Stop();

				if( Directory.Exists(m_objReg.GetStringValue(REGVAL_DEST_FOLDER)))
				{
					// Appends to ApplicationServer.log, creating it if absent, so repeated runs
					// pile up in one file.
					StreamWriter sw = new StreamWriter(string.Format( "{0}\\ApplicationServer.log", m_objReg.GetStringValue(REGVAL_DEST_FOLDER)), true);
					sw.Write(rtbTaskStatus.Text);
					sw.Flush();
					sw.Close();
				}
                // Both registry writes happen on every path to this point, including the one where
                // the destination folder was empty.
                m_objReg.DeleteSetting(REGVAL_PRE_INSTALL_DONE);
                // Stored as "COMPLETE - " followed by the local short date and short time, then "
                // - " and the machine name.
                m_objReg.SetStringValue( REGVAL_APP_SVR_LAST_RUN, string.Format( "COMPLETE - {0} {1} - {2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), Environment.MachineName ) );
                Close();
            }
        }

        #endregion event handlers
    }
}
