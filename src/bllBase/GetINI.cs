using System;
using System.IO;

namespace PDFConvert.bllBase
{
    /// <summary>
    /// 多语言文本
    /// </summary>
    public class GetINI
    {
        /// <summary>
        /// Returns the text of key in [formName] of Language\{language}.ini beside the program.
        /// </summary>
        public static string Language_Load(string language, string formName, string key)
        {
            return ini_config.read_ini(key, formName, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", language + ".ini"));
        }
        /// <summary>
        /// Returns the texts of the keys in the same order, "" for an empty key.
        /// </summary>
        public static string[] Language_Load(string language, string formName, string[] keys)
        {
            string[] texts = new string[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                texts[i] = keys[i].Length == 0 ? "" : Language_Load(language, formName, keys[i]);
            }
            return texts;
        }
        /// <summary>
        /// Each value replaces the next occurrence of mark, e.g. ("$S of $S", "$S", "3", "9") gives
        /// "3 of 9".
        /// </summary>
        public static string strReplace(string text, string mark, params string[] values)
        {
            int start = 0;
            foreach (string value in values)
            {
                int index = text.IndexOf(mark, start, StringComparison.Ordinal);
                if (index < 0)
                {
                    break;
                }
                text = text.Substring(0, index) + value + text.Substring(index + mark.Length);
                start = index + value.Length;
            }
            return text;
        }
    }
}
