/*
 * Describes one in-app product: its store identifiers, fallback price and currency, and a purchase
 * callback. The last known price, currency and currency code are read from and written to
 * PlayerPrefs under keys built from PrefsName.
 */
using System;
using UnityEngine;

namespace Com.Services.InApp
{
    public class BaseProductData {
        /// <summary>
        /// With PrefsName "GOLD" the keys are "GOLD_PRICE", "GOLD_CURRENCY" and
        /// "GOLD_CURRENCY_CODE"; two products with the same PrefsName share these values.
        /// </summary>
        const string PricePrefsFormat = "{0}_PRICE";
        const string CurrencyPrefsFormat = "{0}_CURRENCY";
        const string CurrencyCodePrefsFormat = "{0}_CURRENCY_CODE";

        public ProductType InApp;
        public string InAppId;
        public string PrefsName;
        public string DefaultPrice;
        public string DefaultCurrency;

        public Action OnPurchaseAction;

        public BaseProductData(ProductType inApp, string inAppId, string prefsName, string defaultPrice, string defaultCurrency, Action onPurchaseAction)
        {
            InApp = inApp;
            InAppId = inAppId;
            PrefsName = prefsName;
            DefaultPrice = defaultPrice;
            DefaultCurrency = defaultCurrency;
            OnPurchaseAction = onPurchaseAction;
        }

        public bool IsConcumable {
            // True for this base type and every subclass except NonConcumableProductData and types
            // derived from it.
            get { return !(this is NonConcumableProductData); }
        }

        public string Price {
            get { return PlayerPrefs.GetString(string.Format(PricePrefsFormat, PrefsName), DefaultPrice); }
            set { PlayerPrefs.SetString(string.Format(PricePrefsFormat, PrefsName), value); }
        }

        public string Currency {
            get { return PlayerPrefs.GetString(string.Format(CurrencyPrefsFormat, PrefsName), DefaultCurrency); }
            set { PlayerPrefs.SetString(string.Format(CurrencyPrefsFormat, PrefsName), value); }
        }

        public string CurrencyCode {
            // No default is passed in, so an unset code reads as an empty string.
            get { return PlayerPrefs.GetString(string.Format(CurrencyCodePrefsFormat, PrefsName), string.Empty); }
            set { PlayerPrefs.SetString(string.Format(CurrencyCodePrefsFormat, PrefsName), value); }
        }
    }
}
