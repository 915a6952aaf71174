/*
 * Adds a persisted purchased flag to a non-consumable product, kept as an int in PlayerPrefs under
 * "<PrefsName>_ADD".
 */
using System;
using UnityEngine;

namespace Com.Services.InApp
{
    public class NonConcumableProductData : BaseProductData {
        const string IsPurcasedPrefsFormat = "{0}_ADD";

        const int PurcasedCondition = 128;
        const int NotPurcasedCondition = 0;

        public NonConcumableProductData(ProductType inApp, string inAppId, string prefsName, string defaultPrice, string defaultCurrency, Action onPurchaseAction) 
            : base(inApp, inAppId, prefsName, defaultPrice, defaultCurrency, onPurchaseAction) {
        }

        public bool IsPurchased {
            // Only the stored value 128 reads as purchased; an absent key or any other number
            // reads as not purchased.
            get { return PlayerPrefs.GetInt(string.Format(IsPurcasedPrefsFormat, PrefsName), NotPurcasedCondition) == PurcasedCondition ? true : false; }
            set { PlayerPrefs.SetInt(string.Format(IsPurcasedPrefsFormat, PrefsName), value ? PurcasedCondition : NotPurcasedCondition); }
        }
    }
}
