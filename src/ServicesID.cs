/*
 * Reads service identifiers and a key as text values from the localization table. PushServiceId
 * parses the text as an int and falls back to 0 when it is missing or not a number.
 */
using UnityEngine;
using SmartLocalization;

namespace Com {
    public static class ServicesID {
        public static string AnotherAppsServiceId {
            get {
                return LanguageManager.Instance.GetTextValue("ServicesId.AnotherApp.Android");
            }
        }

        public static int PushServiceId {
            get {
                int id = 0;
                int.TryParse(LanguageManager.Instance.GetTextValue("ServicesId.PushServiceId.Android"), out id);

                return id;
            }
        }

        public static string PushServiceKey {
            get {
                return LanguageManager.Instance.GetTextValue("ServicesId.PushServiceKey.Android");
            }
        }
    }
}
