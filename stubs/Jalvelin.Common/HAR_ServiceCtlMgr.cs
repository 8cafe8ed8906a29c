// Plain stand-in for the maker's Jalvelin.Common service control manager wrapper: no Windows
// service control manager exists here, so each service is recorded, as Windows keeps it, under
// HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\<name> (ImagePath, DisplayName, Start,
// ObjectName, Password) where a run can read it back. Nothing is started.
using System.ComponentModel;
using Microsoft.Win32;

namespace Jalvelin.Common
{
    public class HAR_ServiceCtlMgr
    {
        public const string ServicesKey = @"SYSTEM\CurrentControlSet\Services";
        private const int SERVICE_AUTO_START = 2;
        private const int ERROR_SERVICE_DOES_NOT_EXIST = 1060;
        private const int ERROR_SERVICE_EXISTS = 1073;

        /// <summary>The Win32 error code of the last call that failed.</summary>
        public int GetLastWinError { get; private set; }

        public bool ServiceExists(string serviceName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + serviceName))
                return key != null;
        }

        /// <summary>Registers an automatically started service under the local system account.</summary>
        public bool InstallService(string path, string serviceName, string displayName)
        {
            return InstallService(path, serviceName, displayName, SERVICE_AUTO_START, "LocalSystem", string.Empty);
        }

        public bool InstallService(string path, string serviceName, string displayName, int startType, string account, string password)
        {
            if (ServiceExists(serviceName))
            {
                GetLastWinError = ERROR_SERVICE_EXISTS;
                return false;
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + "\\" + serviceName))
            {
                key.SetValue("ImagePath", path);
                key.SetValue("DisplayName", displayName);
                key.SetValue("Start", startType, RegistryValueKind.DWord);
                key.SetValue("ObjectName", account);
                key.SetValue("Password", password);
            }
            return true;
        }

        public bool UninstallService(string serviceName)
        {
            if (!ServiceExists(serviceName))
            {
                GetLastWinError = ERROR_SERVICE_DOES_NOT_EXIST;
                return false;
            }
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + "\\" + serviceName);
            return true;
        }

        public string GetErrorCodeText(int errorCode)
        {
            return new Win32Exception(errorCode).Message;
        }
    }
}
