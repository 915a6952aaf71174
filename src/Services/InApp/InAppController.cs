using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Services.SoundService.Controllers;
using SmartLocalization;

namespace Com.Services.InApp
    {
    /// <summary>
    /// InApp controller.
    /// </summary>
    public class InAppController : SingletonMonoBehaviour<InAppController>
    {
        public const float YieldRestoreTime = 1.5f;

        #region InApp actions

        /// <summary>
        /// Occurs on product list received.
        /// </summary>
        public static event Action OnProductListReceived;

        /// <summary>
        /// Occurs on purchase product successed. Inner parameter - product type
        /// </summary>
        public static event Action<ProductType> OnPurchaseSuccesses;

        /// <summary>
        /// Occurs on the purchase canceled or failed. 
        /// </summary>
        public static event Action OnPurchaseCanceledOrFailed;
        #endregion InApp actions

        public static MobileSystemDialog SuccesBuy = null;
        public static MobileSystemDialog SuccesRestore;
        public static MobileSystemDialog NothingToRestore;
        public static MobileSystemDialog AlreadyRestored;

        [SerializeField] private GameObject _connectionToStore; 
        private static bool _isShowedConnectionToStore = false; //to prevent the call of displaying twice

        private static BaseProductData _cachedInApp;

        private static AbstractInAppManager _inAppManager;
	    
        private static AbstractInAppManager InAppManager
        {
            get
            {
                if (_inAppManager == null)
                {
                    #if UNITY_IPHONE || UNITY_EDITOR
                    _inAppManager = new AppStoreInAppManager();
                    #endif

                    #if UNITY_ANDROID
                    _inAppManager = new GoogleInAppManager();
                    #endif
                }

                return _inAppManager;
            }
        }

        protected override void OnCreate()
        {
            SuccesBuy = new MobileSystemDialog(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"),
                SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.PurchaseSuccesses"),
                new List<MobileSystemDialogButton> 
                {
                    new MobileSystemDialogButton(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok")),
                });

            SuccesRestore = new MobileSystemDialog(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"),
                SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.RestoreSuccesses"),
                new List<MobileSystemDialogButton> 
                {
                    new MobileSystemDialogButton(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok")),
                });

            NothingToRestore = new MobileSystemDialog(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"),
                SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.NothingToRestore"),
                new List<MobileSystemDialogButton> 
                {
                    new MobileSystemDialogButton(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok")),
                });

            AlreadyRestored = new MobileSystemDialog(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"),
                SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.AlreadyRestored"),
                new List<MobileSystemDialogButton> 
                {
                    new MobileSystemDialogButton(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Dialog.Ok")),
                });
        }

        void Start () 
        {
            InAppManager.StartInit();
        }

        public static void PurchaseProduct(ProductType productType)
        {
            InternetConnection.CheckConnection(()=>{InAppManager.PurchaseProduct(productType);},null,InternetConnection.InternetFailedMessageType.buy);
        }

        public static void RestorePurchases()
        {
            InternetConnection.CheckConnection(()=>{InAppManager.RestorePurchases();},null,InternetConnection.InternetFailedMessageType.restore);
        }

        public static void ProductListReceived()
        {
            if (OnProductListReceived != null) OnProductListReceived();
        }

        public static void PurchaseSuccesses(ProductType productType)
        {
            if (OnPurchaseSuccesses != null) OnPurchaseSuccesses(productType);
        }

        public static void PurchaseCanceledOrFailed()
        {
            if (OnPurchaseCanceledOrFailed != null) OnPurchaseCanceledOrFailed();
        }

        public static void ShowConnectionToStore()
        {
            if (!_isShowedConnectionToStore)
            {
                InAppManager.ShowProgressActivity();
                _isShowedConnectionToStore = true;
                Instance._connectionToStore.SetActive(true);
            }
        }

        public static void HideConnectionToStore()
        {
            if(_isShowedConnectionToStore) 
            {
                InAppManager.HideProgressActivity();
                _isShowedConnectionToStore = false;
                Instance._connectionToStore.SetActive(false);
            }
        }

        public static void StartCheckRestoredTransaction()
        {
            Instance.StartCoroutine(Instance.CheckRestoredTransaction());
        }

        IEnumerator CheckRestoredTransaction()
        {
            yield return new WaitForSeconds(YieldRestoreTime);
            
            InAppManager.CheckRestoredTransaction();
        }
    }
}
