using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Language
{
    /// <summary>
    /// The program's texts, in Vietnamese, read once from Language/vi.json beside the program.
    /// </summary>
    public class LanguageUtil
    {
        private static readonly object _lock = new object();
        private static LanguageUtil _instance;
        private readonly Dictionary<string, string> _texts;

        private LanguageUtil()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", "vi.json");
            _texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
        }

        public static LanguageUtil GetInstance()
        {
            lock (_lock)
            {
                return _instance ?? (_instance = new LanguageUtil());
            }
        }

        /// <summary>
        /// The text of key; null for an unknown or null key.
        /// </summary>
        public string GetValue(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
