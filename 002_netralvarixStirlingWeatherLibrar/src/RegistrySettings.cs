/*
 * Stores the chosen cache index as a per-user registry value under Software, in a vendor key with
 * a product key below it. Reads open each level read-only and return null when any level is
 * missing or anything throws. Writes and deletes open the levels writable, create the missing ones
 * and swallow every failure. Two private helpers also turn strings into Base64 DES ciphertext and
 * back, using one fixed byte array as both key and IV.
 */
using System;
using System.Text;
using Microsoft.Win32;

namespace net.ralvarix.StirlingWeather.Library
{
    public static class RegistrySettings
    {

        /// <summary>
        /// Eight bytes, the size DES requires for both key and IV; changing them makes text
        /// encrypted earlier unreadable.
        /// </summary>
        private static byte[] bytes = Encoding.ASCII.GetBytes("Col0r@do");

        public static int SelectedIndex
        {
            get
            {
                // The stored value comes back as an object of whatever kind was saved, so it is
                // turned into text and parsed; text that is not an integer makes int.Parse throw
                // out of this getter.
                object val = GetKey("SelectedIndex");
                if (val != null)
                {
                    return int.Parse(val.ToString());
                }
                else
                {
                    // Returned when nothing was ever saved; Weather.LoadConfiguration treats -1 as
                    // no choice and then picks entry 0.
                    return -1;
                }
            }
            set
            {
                // SetKey swallows write failures, so a failed save leaves the old value in place
                // without any error.
                SetKey("SelectedIndex", value);
            }

        }

        private static object GetKey(string Key)
        {
            try
            {
                // Each level is opened in turn; a missing level means the value was never saved,
                // so null is returned.
                RegistryKey software = Registry.CurrentUser.OpenSubKey("Software");
                if (software == null)
                    return null;

                RegistryKey vendor = software.OpenSubKey("Example Vendor");
                if (vendor == null)
                    return null;

                RegistryKey stirling = vendor.OpenSubKey("Stirling Weather");
                if (stirling == null)
                    return null;

                // GetValue returns null when the named value does not exist, which SelectedIndex
                // maps to -1.
                object val = stirling.GetValue(Key);
                stirling.Close();
                vendor.Close();
                software.Close();

                return val;
            }
            catch { return null; }
        }

        private static void SetKey(string Key, object KeyValue)
        {
            try
            {
                // Opened writable, because SetValue on a read-only key throws; CreateSubKey also
                // returns a writable key when the level is missing.
                RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
                if (software == null)
                    software = Registry.CurrentUser.CreateSubKey("Software");

                RegistryKey vendor = software.OpenSubKey("Example Vendor", true);
                if (vendor == null)
                    vendor = software.CreateSubKey("Example Vendor");

                RegistryKey stirling = vendor.OpenSubKey("Stirling Weather", true);
                if (stirling == null)
                    stirling = vendor.CreateSubKey("Stirling Weather");

                stirling.SetValue(Key, KeyValue);
                stirling.Close();
                vendor.Close();
                software.Close();
            }
            catch { }
        }

        private static void DeleteKey(string Key)
        {
            try
            {
                RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
                if (software == null)
                    software = Registry.CurrentUser.CreateSubKey("Software");

                RegistryKey vendor = software.OpenSubKey("Example Vendor", true);
                if (vendor == null)
                    vendor = software.CreateSubKey("Example Vendor");

                RegistryKey stirling = vendor.OpenSubKey("Stirling Weather", true);
                if (stirling == null)
                    stirling = vendor.CreateSubKey("Stirling Weather");

                // Passing false means a value that does not exist causes no error.
                stirling.DeleteValue(Key, false);
                stirling.Close();
                vendor.Close();
                software.Close();
            }
            catch { }
        }

        private static string Encrypt(string originalString)
        {
            if (String.IsNullOrEmpty(originalString))
            {
                throw new ArgumentNullException("The string which needs to be encrypted can not be null.");
            }

            System.Security.Cryptography.DESCryptoServiceProvider cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            // Text flows from the writer through the crypto stream into memory, DES-encrypted in
            // the provider's default CBC mode.
            System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(RegistrySettings.bytes, RegistrySettings.bytes), System.Security.Cryptography.CryptoStreamMode.Write);
            System.IO.StreamWriter writer = new System.IO.StreamWriter(cryptoStream);
            writer.Write(originalString);
            writer.Flush();
            // FlushFinalBlock writes the padded last block; without it the output would miss its
            // final bytes and fail to decrypt.
            cryptoStream.FlushFinalBlock();
            writer.Flush();
            // GetBuffer returns the whole backing array, which can be longer than the data, so
            // only Length bytes are encoded.
            return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }

        private static string Decrypt(string cryptedString)
        {
            if (String.IsNullOrEmpty(cryptedString))
            {
                throw new ArgumentNullException("The string which needs to be decrypted can not be null.");
            }
            System.Security.Cryptography.DESCryptoServiceProvider cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
            // Malformed Base64 throws FormatException here; ciphertext made with other key bytes
            // fails while reading below.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(Convert.FromBase64String(cryptedString));
            System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(RegistrySettings.bytes, RegistrySettings.bytes), System.Security.Cryptography.CryptoStreamMode.Read);
            System.IO.StreamReader reader = new System.IO.StreamReader(cryptoStream);
            // Reads the decrypted bytes back as text, the reverse of the StreamWriter step in
            // Encrypt.
            return reader.ReadToEnd();
        }

    }
}
