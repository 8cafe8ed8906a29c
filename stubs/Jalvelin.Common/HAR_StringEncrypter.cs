// Stand-in for the maker's Jalvelin.Common library, which can't be had: decryption handed on to
// the Data Protection API (ProtectedData, current user scope). The text is the Base64 form of the
// protected UTF-8 bytes.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Jalvelin.Common
{
    public class HAR_StringEncrypter
    {
        public string DecryptString(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
                return string.Empty;
            byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(plain);
        }
    }
}
