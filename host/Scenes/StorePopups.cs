// Builders of the store popups (GUI/_CommonPopups/PopupStore, PopupBuyAllAndroid) and of the
// in-app and ad services that the game holds from its start, and the banners of a scene.
using System.Collections.Generic;
using Com;
using Com.Popups;
using Com.Scenes;
using Com.Services.Advertisment;
using Com.Services.Advertisment.Additional;
using Com.Services.InApp;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class StorePopups
    {
        public static void Register()
        {
            // The builder returns the popup's root: one row of three product buttons at y = 1 (x =
            // -4, 0, 4), with restore purchases and free screws below them at y = -2.
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupStore", () =>
            {
                var popup = Popup("PopupStore");
                Close("StoreClose", popup, 6, 3);
                Product("BuyScrewPack1", popup, ProductType.ScrewPack1, -4, 1);
                Product("BuyScrewPack2", popup, ProductType.ScrewPack2, 0, 1);
                var buyAll = Product("BuyAll", popup, ProductType.UnlockAllGameLevels, 4, 1);
                // BuyAll carries both the purchase button that Product adds and this behaviour,
                // and both name the same product, UnlockAllGameLevels.
                Add<BuyAllButtonBehavior>(buyAll, ("_trackingInApp", ProductType.UnlockAllGameLevels));
                var restore = Obj("RestorePurchases", popup.transform, -4, -2);
                Collider(restore);
                restore.AddComponent<InAppRestorePurchasesButton>();
                var free = Sprite("FreeScrews", popup.transform, 4, -2);
                Collider(free.gameObject);
                // The collider sits on the sprite's own object, so taps on the free screws reach
                // StoreGetFreeScrews, which gets that sprite's transform as its start position.
                Add<StoreGetFreeScrews>(free.gameObject, ("_sprite", free), ("_startScrewPos", free.transform));
                return popup;
            });
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupBuyAllAndroid", () =>
            {
                var popup = Popup("PopupBuyAllAndroid");
                Close("BuyAllAndroidClose", popup, 6, 3);
                Product("BuyAllAndroid", popup, ProductType.UnlockAllGameLevels, 0, 0);
                return popup;
            });
        }

        /// <summary>The in-app controller with its connection overlay, the dictionary of products and the ad services.</summary>
        public static void Services()
        {
            var inApp = Obj("InAppController");
            // The overlay has z = -5, the same as QuestLevel.PopupZ, and its 40 x 20 collider
            // reaches well past the screen's edges.
            var overlay = Obj("ConnectionToStore", inApp.transform, 0, 0, -5);
            Collider(overlay, 40, 20);
            Text("ConnectionToStoreLabel", overlay.transform).gameObject.AddComponent<InAppStoreLabel>();
            // The overlay is switched off before InAppController is added, so the scene starts
            // without it; the controller only holds the reference in _connectionToStore.
            overlay.SetActive(false);
            Add<InAppController>(inApp, ("_connectionToStore", overlay));
            // The product dictionary shares one object with the in-app controller.
            inApp.AddComponent<InAppDictionary>();
            Obj("AdvertismentController").AddComponent<AdvertismentController>();
            Obj("AdvertismentSoundSwitcher").AddComponent<AdvertismentSoundSwitcher>();
        }

        /// <summary>The offer that opens PopupBuyAllAndroid while the full version is not owned and needed.</summary>
        public static void BuyAllOffer(Transform parent, float x, float y)
        {
            var offer = Obj("BuyAllOffer", parent, x, y);
            Collider(offer);
            // The same object opens the Android buy-all popup and tracks UnlockAllGameLevels
            // through BuyAllButtonBehavior.
            Add<CommonPopupOpenButton>(offer, ("_popupId", PopupId.CommonPopupBuyAllAndroid));
            Add<BuyAllButtonBehavior>(offer, ("_trackingInApp", ProductType.UnlockAllGameLevels));
        }

        /// <summary>A level's way back to the level choice, which shows an interstitial as the doors close.</summary>
        public static void BackWithAd(Transform parent, float x, float y)
        {
            var back = Obj("BackButton", parent, x, y);
            Collider(back);
            // The target is the level choice menu, and _isLoadwithAd asks the level changer to
            // load it with an ad.
            Add<LevelChangerButton>(back, ("_levelId", LevelId.MenuChooseLevel), ("_isLoadwithAd", true));
        }

        /// <summary>The banners a scene shows while it is open.</summary>
        public static void Banners(params AdType[] banners)
        {
            // The params array is copied into a new list, so a call with no arguments gives an
            // empty banner list.
            Add<AdvertismentShowBanner>(Obj("AdBanners"), ("_bannersToShow", new List<AdType>(banners)));
        }

        /// <summary>Popups slide in front of the scene.</summary>
        private static GameObject Popup(string name)
        {
            var popup = Obj(name);
            // The window starts at x = 30, is shown at x = 0 and hides at x = -30, so it comes in
            // from the right and leaves to the left, always at the GUI's z = -1.
            Add<BasePopupWindow>(popup,
                ("_startPos", new Vector3(30, 0, -1)),
                ("_showPos", new Vector3(0, 0, -1)),
                ("_hidePos", new Vector3(-30, 0, -1)));
            return popup;
        }

        private static void Close(string name, GameObject popup, float x, float y)
        {
            var close = Obj(name, popup.transform, x, y);
            Collider(close);
            close.AddComponent<CommonPopupCloseButton>();
        }

        /// <summary>
        /// The button is returned so that a caller can add more components to it, as the BuyAll
        /// button does.
        /// </summary>
        private static GameObject Product(string name, GameObject popup, ProductType product, float x, float y)
        {
            var button = Obj(name, popup.transform, x, y);
            Collider(button);
            Add<InAppPurchaseProductButton>(button, ("_productType", product), ("_priceTextMesh", Text(name + "Price", button.transform)));
            return button;
        }
    }
}
