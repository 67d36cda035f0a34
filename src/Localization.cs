using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RalviDex.Localization
{
    /// <summary>
    /// Texts by key, read once from the string table shipped with the game for the device's
    /// language (Strings.English.txt: English is the one shipped), a Key=Text line each.
    /// </summary>
    public static class Strings<T>
    {
        private static Dictionary<string, string> _texts;

        public static SystemLanguage? MyLanguage { get; private set; }

        public static string Get(T key)
        {
            if (_texts == null)
            {
                Load();
            }
            return _texts[key.ToString()];
        }

        private static void Load()
        {
            MyLanguage = Application.systemLanguage;
            Stream table = typeof(Strings<T>).Assembly.GetManifestResourceStream("Strings." + MyLanguage + ".txt");
            _texts = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(table))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        _texts[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
        }
    }
}
