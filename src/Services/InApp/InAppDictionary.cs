/*
 * Static product catalog and ad flag. The list holds three products, each with its enum, a store
 * id, a second id string, a localized default price and currency, and a grant action. Lookups go
 * by enum or by store id and return the first match. Default prices are read from the localization
 * manager when the static list is first built. Every grant action also turns ads off through
 * IsAdActive, which is stored in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Services.InApp
{
    /// <summary>
    ///  Contains the General parameters to create new products.
    /// </summary>
    public class InAppDictionary : MonoBehaviour
    {
        private const string IsAdsActivePrefs = "IS_ADS_ACTIVE";

        public static bool IsAdActive
        {
            get
            {
                // Stored inverted: 0 or a missing key means ads are active, so a fresh install
                // shows ads. Setting the property to false writes 1.
                return PlayerPrefs.GetInt(IsAdsActivePrefs,0) == 0 ? true : false;
            }
            private set
            {
                PlayerPrefs.SetInt(IsAdsActivePrefs,value ? 0 : 1);
            }
        }

        //List all users in app purchases
        private static List<BaseProductData> _inApps = new List<BaseProductData>
        {
            new NonConcumableProductData(ProductType.UnlockAllGameLevels,
				"com.torravo.fixiquest.unlockall",
                "FfNfdLDlk",
				SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.UnlockAllGameLevels.DefaultPrice"),
				SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.DefaultCurency"),
				() => 
				{
					// Unlocks six levels: three GameLevel and three GameWFF.
					GameLevelDictionary.UnlockGameLevel(GameLevelId.GameLevel1);
                    GameLevelDictionary.UnlockGameLevel(GameLevelId.GameLevel2);
                    GameLevelDictionary.UnlockGameLevel(GameLevelId.GameLevel3);
                    GameLevelDictionary.UnlockGameLevel(GameLevelId.GameWFF1);
                    GameLevelDictionary.UnlockGameLevel(GameLevelId.GameWFF2);
                    GameLevelDictionary.UnlockGameLevel(GameLevelId.GameWFF3);

                    IsAdActive = false;
				}),
			new BaseProductData(ProductType.ScrewPack1,
				"com.torravo.fixiquest.screwpack1",
                "dLKJfsdfd",
				SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.ScrewPack1.DefaultPrice"),
				SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.DefaultCurency"),
				() => 
				{
					// Grants 1000 premium currency; ScrewPack2 grants 10000.
					SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(1000);

                    IsAdActive = false;
				}),
			new BaseProductData(ProductType.ScrewPack2,
				"com.torravo.fixiquest.screwpack2",
                "JdsfFKLje",
				SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.ScrewPack2.DefaultPrice"),
				SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.DefaultCurency"),
				() => 
				{
					SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(10000);

                    IsAdActive = false;
				})
        };

        public static string GetInAppIdByEnum(ProductType inApp)
        {
            // Precondition: inApp must be in the list, because FirstOrDefault yields null
            // otherwise and reading InAppId then throws.
            return _inApps.FirstOrDefault(a => a.InApp == inApp).InAppId;
        }

        public static BaseProductData GetInAppDataByEnum(ProductType inApp)
        {
            return _inApps.FirstOrDefault(a => a.InApp == inApp);
        }

        public static BaseProductData GetInAppDataByInAppId(string inAppId)
        {
            return _inApps.FirstOrDefault(a => a.InAppId == inAppId);
        }

        /// <summary>
        /// The order is fixed: UnlockAllGameLevels, ScrewPack1, ScrewPack2.
        /// </summary>
        public static string[] GetProductIdArray()
        {
            List<string> idList = new List<string>();
            idList.Add(GetInAppIdByEnum(ProductType.UnlockAllGameLevels));
            idList.Add(GetInAppIdByEnum(ProductType.ScrewPack1));
            idList.Add(GetInAppIdByEnum(ProductType.ScrewPack2));
            return idList.ToArray();
        }

        public static List<BaseProductData> GetProductData()
        {
            // Returns a new list, so callers cannot add or remove catalog entries. The product
            // objects are shared, though, so changes to Price or IsPurchased reach the catalog.
            return new List<BaseProductData>(_inApps);
        }
    }
}
