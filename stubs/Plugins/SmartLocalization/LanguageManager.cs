// Stand-in for the SmartLocalization plug-in: one language table (Resources "Language", a JSON
// object of key to text); a key missing from the table gives the key itself.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager _instance;
        private readonly Dictionary<string, string> _texts;

        private LanguageManager()
        {
            var table = Resources.Load<TextAsset>("Language");
            _texts = table == null ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(table.text);
        }

        public static LanguageManager Instance => _instance ?? (_instance = new LanguageManager());

        public string GetTextValue(string key) => key != null && _texts.TryGetValue(key, out var text) ? text : key;
    }
}
