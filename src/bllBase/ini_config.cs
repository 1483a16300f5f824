using System;
using System.IO;

namespace PDFConvert.bllBase
{
    /// <summary>
    /// 读取程序目录下的 config.ini
    /// </summary>
    public class ini_config
    {
        /// <summary>
        /// Returns the value of key in [section] of config.ini beside the program, or "" when the
        /// file, the section or the key is missing.
        /// </summary>
        public static string read_ini(string key, string section)
        {
            return read_ini(key, section, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini"));
        }
        /// <summary>
        /// Reads key in [section] of the given ini file; "" when any of them is missing.
        /// </summary>
        internal static string read_ini(string key, string section, string iniFile)
        {
            if (!File.Exists(iniFile))
            {
                return "";
            }
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(iniFile))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = line.Substring(1, line.Length - 2).Trim() == section;
                }
                else if (inSection && line.IndexOf('=') > 0 && line.Substring(0, line.IndexOf('=')).Trim() == key)
                {
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }
    }
}
