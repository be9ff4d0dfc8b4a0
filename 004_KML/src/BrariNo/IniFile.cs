/*
 * Reads and writes values in an INI file through the Windows kernel32 profile functions, using the
 * file path given at construction.
 */
namespace BrariNo
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class IniFile
    {
        readonly string path;

        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section,
            string key, string val, string filePath);
        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section,
                 string key, string def, StringBuilder retVal,
            int size, string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void Write(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// Returns an empty string when the key is missing, since that is the default passed in;
        /// longer values are cut to fit the 255-character buffer.
        /// </summary>
        public String Read(string Section, string Key)
        {
            var RetVal = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", RetVal, 255, this.path);
            return RetVal.ToString();
        }
    }
}
