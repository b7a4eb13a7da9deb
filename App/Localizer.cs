using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using App.Strings;

namespace App
{
    /// <summary>
    /// Texts of the chosen language, read from one "KEY=Text" table per language (lang/*.txt, embedded).
    /// A key the table lacks gives empty, so the caller keeps its designer text.
    /// </summary>
    public static class Localizer
    {
        /// <summary>
        /// The codes the LanguageForm buttons carry, in the order of Tables.
        /// </summary>
        private static readonly string[] Codes = { StringDecoder.GetString39(), StringDecoder.GetString40(), StringDecoder.GetString41(), StringDecoder.GetString42() };
        private static readonly string[] Tables = { "en", "el", "sv", "nb" };
        private static Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary>
        /// Loads the language saved by the last SetLanguage, English the first time.
        /// </summary>
        public static void LoadSavedLanguage()
        {
            int saved = Array.IndexOf(Codes, AppSettings.Default.Language);
            texts = ReadTable(Tables[Math.Max(saved, 0)]);
        }

        /// <summary>
        /// An unknown code leaves the language as it is.
        /// </summary>
        public static void SetLanguage(string code)
        {
            int index = Array.IndexOf(Codes, code);
            if (index < 0) return;
            texts = ReadTable(Tables[index]);
            AppSettings.Default.Language = code;
            AppSettings.Default.Save();
        }

        public static string GetLocalised(string key)
        {
            return texts.TryGetValue(key, out string text) ? text : string.Empty;
        }

        public static string GetText(string key)
        {
            return GetLocalised(key);
        }

        public static string GetStringResource(string key)
        {
            return GetLocalised(key);
        }

        private static Dictionary<string, string> ReadTable(string table)
        {
            Dictionary<string, string> read = new Dictionary<string, string>();
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("App.lang." + table + ".txt"))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0) read[line.Substring(0, separator)] = line.Substring(separator + 1);
                }
            }
            return read;
        }
    }
}
