using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Jalvelin.Common;
using Microsoft.Win32;

namespace BMSInstallHelpers.Example
{
    /// <summary>
    ///     The installer's part: stores the settings given as Name=Value arguments where the dialog
    ///     reads them (the password encrypted, as the installer keeps it), then shows the last step.
    /// </summary>
    public static class Program
    {
        public const string SettingsKey = @"Software\BMS\Installer";

        [STAThread]
        public static void Main( string[] args )
        {
            Registry.CurrentUser.DeleteSubKeyTree( SettingsKey, false );
            HAR_Registry objReg = new HAR_Registry( SettingsKey );
            foreach (string arg in args)
            {
                string[] pair = arg.Split( new[] { '=' }, 2 );
                string value = pair.Length > 1 ? pair[1] : string.Empty;
                if (pair[0] == "BMSServiceAccountPwd")
                    value = Convert.ToBase64String( ProtectedData.Protect( Encoding.UTF8.GetBytes( value ), null, DataProtectionScope.CurrentUser ) );
                objReg.SetStringValue( pair[0], value );
            }
            Application.Run( new Dlg_AppSvrEnd( ref objReg ) );
        }
    }
}
