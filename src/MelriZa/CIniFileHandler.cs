/*
 * Reads and writes INI entries through the Windows profile-string API, either as plain text or in
 * scrambled form. getValue and setValue replace spaces with '=' and pass category, key and value
 * through one XOR routine, which also wraps the text in a marker on each side. As a result, names
 * and values never appear in the file as written. Because XOR with one byte undoes itself, reading
 * applies the routine again and then cuts off the four marker characters. getIniValue and
 * setIniValue skip all of this and use names and values unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelriZa
{
    internal class CIniFileHandler
    {
        /// <summary>
        /// Passed to every API call; a name without a path is looked up by the API in the Windows
        /// directory.
        /// </summary>
        private string iniFile;
        /// <summary>
        /// The two trailing empty entries left when a double-NUL-terminated list is split on NUL.
        /// </summary>
        private const int NULL_COUNT = 2;
        private const int GET_CATSTR_LENGTH = 1024 * 32 * 2;
        private const int GET_KEYSTR_LENGTH = 1024 * 32;
        private const int GET_VALSTR_LENGTH = 1024;

        #region DllImport
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);

        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFilename);
        #endregion

        public CIniFileHandler(string filename)
        {
            iniFile = filename;
        }

        private string getIniFileString(string iniFile, string category, string key)
        {
            string strVal = new string(' ', GET_VALSTR_LENGTH);
            GetPrivateProfileString(category, key, "", strVal, GET_VALSTR_LENGTH, iniFile);

            // The API writes a NUL-terminated string into the buffer; everything from the first
            // NUL on is padding.
            return strVal.Split('\0')[0];
        }

        private bool setIniFileString(string iniFile, string category, string key, string strD)
        {
            return WritePrivateProfileString(category, key, strD, iniFile) != 0;
        }

        /// <summary>
        /// XOR operation
        /// </summary>
        private string EncryptionAndDecryption(string str)
        {
            byte b = 0x20;//select a character for XOR operation

            //use characters to distinguish each fields
            str = string.Format("A{0}A", str);

            byte[] bytes = Encoding.Default.GetBytes(str);

            for (int i = 0; i < bytes.Length; i++)
            {
                // XOR with one fixed byte is its own inverse: applying it twice returns the
                // original byte, which getValue relies on.
                bytes[i] = (byte)(bytes[i] ^ b);
            }

            return Encoding.Default.GetString(bytes);
        }

        private List<string> getKeys(string iniFile, string category)
        {
            string keys = new string(' ', GET_KEYSTR_LENGTH);
            // A null key makes the API return every key name in the section as a NUL-separated
            // list ending in two NULs. For a\0b\0\0 followed by leftover padding, the split gives
            // a, b, an empty entry and the padding, and dropping the last two leaves a and b.
            GetPrivateProfileString(category, null, null, keys, GET_KEYSTR_LENGTH, iniFile);
            List<string> key = new List<string>(keys.Split('\0'));
            key.RemoveRange(key.Count - NULL_COUNT, NULL_COUNT);
            return key;
        }

        private List<string> getCategories(string iniFile)
        {
            string categories = new string(' ', GET_CATSTR_LENGTH);
            // A null section makes the API list every section name in the same double-NUL form,
            // trimmed the same way.
            GetPrivateProfileString(null, null,null, categories, GET_CATSTR_LENGTH, iniFile);
            List<string> category = new List<string>(categories.Split('\0'));
            category.RemoveRange(category.Count - NULL_COUNT, NULL_COUNT);
            return category;
        }

        public string getValue(string category, string key)
        {
            // Keys are mapped exactly as in setValue, so both methods look up the same scrambled
            // name.
            string k = key.Replace(' ', '=');
            string strC = EncryptionAndDecryption(category);
            string strK = EncryptionAndDecryption(k);
            string strV = getIniFileString(iniFile, strC, strK);
            // For a stored value hi, the file holds the XOR of AhiA. Wrapping and XORing again
            // gives a scrambled marker, A, h, i, A, a scrambled marker, six characters in all.
            // Substring(2, 2) then yields hi.
            string strD = EncryptionAndDecryption(strV);
            string strDs = "";

            //strip the markers added around the stored value
            if (strD.Length >= 5 ) 
            {
                strDs = strD.Substring(2, strD.Length - 4);
                strDs = strDs.Replace('=', ' ');
            }

            return strDs;
        }

        public bool setValue(string category, string key, string strData)
        {
            String k = key.Replace(' ', '=');
            // Spaces in the value become '=' before scrambling, and getValue turns '=' back into
            // spaces.
            String value = strData.Replace(' ', '=');
            string strC = EncryptionAndDecryption(category);
            string strK = EncryptionAndDecryption(k);
            string strD = EncryptionAndDecryption(value);

            if (setIniFileString(iniFile, strC, strK, strD))
                return true;
            else
                return false;
        }

        public string getIniValue(string category, string key)
        {
            // A plain read with no scrambling; a missing entry comes back as an empty string
            // because the default passed is empty.
            return getIniFileString(iniFile, category, key);
        }

        public bool setIniValue(string category, string key, string strData)
        {
            return setIniFileString(iniFile, category, key, strData);
        }
    }
}
