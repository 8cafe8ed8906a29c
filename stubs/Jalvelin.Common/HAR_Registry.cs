// Stand-in for the maker's Jalvelin.Common library, which can't be had: the installer's settings,
// kept under one key of the current user's registry (Microsoft.Win32.Registry; under Mono, its
// file-backed registry).
using System;
using Microsoft.Win32;

namespace Jalvelin.Common
{
    public class HAR_Registry
    {
        private readonly string m_KeyPath;

        /// <param name="keyPath">The key below HKEY_CURRENT_USER that holds the settings.</param>
        public HAR_Registry(string keyPath)
        {
            m_KeyPath = keyPath;
        }

        private object GetValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_KeyPath))
                return key == null ? null : key.GetValue(name);
        }

        /// <summary>The value as text; "" when unset.</summary>
        public string GetStringValue(string name)
        {
            object value = GetValue(name);
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>The value as a number, stored as a DWORD or as text; 0 when unset.</summary>
        public uint GetDWORDValue(string name)
        {
            object value = GetValue(name);
            if (value == null)
                return 0;
            return value is int dword ? unchecked((uint)dword) : Convert.ToUInt32(value);
        }

        public void SetStringValue(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_KeyPath))
                key.SetValue(name, value, RegistryValueKind.String);
        }

        public void DeleteSetting(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_KeyPath, true))
                key?.DeleteValue(name, false);
        }
    }
}
