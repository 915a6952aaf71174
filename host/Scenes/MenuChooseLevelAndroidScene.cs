// Builder of the MenuChooseLevelAndroid scene: three pages that scroll (the device page, the six
// level tiles, the preview card of level 1), the screws counter, the store button and the layout.
using System.Collections.Generic;
using Com;
using Com.GUISystem.MenuChooseAndroid;
using Com.Localization;
using Com.MenuChooseLevel;
using Com.Services.InApp;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class MenuChooseLevelAndroidScene
    {
        /// <summary>Page N lies at x = N * PageWidth; the scroll moves the pages by -PageWidth each.</summary>
        private const float PageWidth = 20f;

        public static void Register()
        {
            // The level choice popups are registered together with this scene.
            Engine.RegisterScene("MenuChooseLevelAndroid", Create);
            LevelChoicePopups.Register();
        }

        private static void Create()
        {
            var camera = Camera();
            // A bottom banner is requested before the menu is built.
            StorePopups.Banners(Com.Services.Advertisment.AdType.Banner_bottom);
            var menu = Obj("MenuChooseLevel");

            // The top-left anchor at (-7, 4.5) and the top-right anchor at (8, 4.5) go into the
            // platform controller's _anchors at the end, left first.
            var left = Obj("AnchorTopLeft", menu.transform, -7, 4.5f);
            CommonPrefabs.ScrewsCounter(left.transform, 0, 0);
            var right = Obj("AnchorTopRight", menu.transform, 8, 4.5f);
            var store = Obj("StoreButton", right.transform);
            Collider(store);
            // The store button opens the CommonStore popup, and the buy-all offer sits 2 to its
            // left under the same anchor.
            Add<CommonPopupOpenButton>(store, ("_popupId", PopupId.CommonStore));
            StorePopups.BuyAllOffer(right.transform, -2, 0);
            var arrows = Obj("Arrows", menu.transform, 8, 0);
            Add<MenuChooseLevelArrows>(arrows, ("_arrows", Sprites("Arrow", arrows.transform, 3)));

            var pages = Obj("Pages", menu.transform);
            // The scroll moves the Pages root by -PageWidth = -20 per page over 3 pages. Pages
            // therefore sit at x = 0 (device), 20 (levels) and 40 (preview card).
            var scroll = Add<MenuChooseLevelScroll>(Obj("Scroll", menu.transform),
                ("_scrollableObject", pages), ("_offset", -PageWidth), ("_pagesCount", 3), ("_camera", camera));

            // The device button fills page 0 with a 4 by 3 collider.
            var device = Obj("DeviceSceneButton", pages.transform, 0, 0);
            Collider(device, 4, 3);
            Add<DeviceSceneButton>(device, ("_levelId", LevelId.DeviceScene), ("_animator", device.AddComponent<Animator>()));

            // The Levels container lies at x = PageWidth = 20. Its tiles form a 3 by 2 grid at x =
            // -6, 0, 6: the WFF levels on the row y = 2, the quest levels with restart buttons on
            // the row y = -2.
            var levels = Obj("Levels", pages.transform, PageWidth, 0);
            var items = new Dictionary<GameLevelId, MenuItemController>();
            // Order matters because each tile looks up its dependencies in items. For example,
            // GameWFF3 reads the GameWFF1 and GameWFF2 entries added by the two calls above it; a
            // tile built before a level it lists would fail.
            Tile(items, levels.transform, GameLevelId.GameWFF1, -6, 2, false);
            Tile(items, levels.transform, GameLevelId.GameWFF2, 0, 2, false, GameLevelId.GameWFF1);
            Tile(items, levels.transform, GameLevelId.GameWFF3, 6, 2, false, GameLevelId.GameWFF1, GameLevelId.GameWFF2);
            Tile(items, levels.transform, GameLevelId.GameLevel1, -6, -2, true);
            Tile(items, levels.transform, GameLevelId.GameLevel2, 0, -2, true, GameLevelId.GameLevel1);
            Tile(items, levels.transform, GameLevelId.GameLevel3, 6, -2, true, GameLevelId.GameLevel1, GameLevelId.GameLevel2);
            // The achievements button lies at x = 20 - 8 = 12 and the Facebook button at 28. Both
            // sit on the levels page, 8 either side of its centre at y = -4.5.
            var achievements = Obj("GoToAchivementsButton", pages.transform, PageWidth - 8, -4.5f);
            Collider(achievements);
            Add<MenuChooseLevelGoToAchivementsButton>(achievements, ("_scrollController", scroll));
            var facebook = Obj("FacebookButton", pages.transform, PageWidth + 8, -4.5f);
            Collider(facebook);
            Add<FacebookButton>(facebook, ("_url", "https://www.facebook.com/"));

            // The preview card is built last, at x = 40, and it receives the same scroll object.
            var preview = Preview(pages.transform, scroll);

            // _levelPreviews lists the levels container and the preview card but not the device
            // page.
            Add<MenuChooseLevelPlatformController>(menu,
                ("_anchors", new List<Transform> { left.transform, right.transform }),
                ("_levelPreviews", new List<Transform> { levels.transform, preview }));
        }

        /// <summary>One level tile: the view's state objects (a quest level's Continue has a restart button), price offer, the controller and its dependencies.</summary>
        private static void Tile(Dictionary<GameLevelId, MenuItemController> items, Transform parent, GameLevelId id, float x, float y, bool restartButton, params GameLevelId[] dependencies)
        {
            // Each tile is named Level_<id> and gets a 3 by 2 collider, which the Offer object
            // below repeats.
            var tile = Obj("Level_" + id, parent, x, y);
            Collider(tile, 3, 2);
            var states = new List<MenuItemState>();
            // The four states are made in a fixed order (Locked, Start, Continue, Complete), so
            // states[2] is Continue. Each state's only object is a label with the localization key
            // MenuChooseLevel.<state>.
            foreach (GameLevelState state in new[] { GameLevelState.Locked, GameLevelState.Start, GameLevelState.Continue, GameLevelState.Complete })
            {
                var label = Text(id + "_" + state, tile.transform);
                Add<LocalizationLabel>(label.gameObject, ("_localizationKey", "MenuChooseLevel." + state));
                var itemState = new MenuItemState { StateObjects = new List<GameObject> { label.gameObject } };
                // The initializer sets only StateObjects; the state value itself is set by name
                // through Set.
                Set(itemState, "_state", state);
                states.Add(itemState);
            }
            if (restartButton)
            {
                // The restart button is a child of the Continue label at (1.2, 0.7, -0.5), so it
                // is active only while that label is.
                var restart = Obj(id + "_Restart", states[2].StateObjects[0].transform, 1.2f, 0.7f, -0.5f);
                Collider(restart, 0.5f, 0.5f);
                OnTap(restart, tile, "OnBtnRestartClick");
            }

            // The offer object uses the same 3 by 2 size as the tile, at z = -0.5 within it. Its
            // taps call OnBtnBuy, while taps on the tile itself call OnBtnClick, both through the
            // tile.
            var offer = Obj(id + "_Offer", tile.transform, 0, 0, -0.5f);
            Collider(offer, 3, 2);
            OnTap(offer, tile, "OnBtnBuy");
            OnTap(tile, tile, "OnBtnClick");

            var view = Add<MenuItemView>(tile,
                ("_viewStates", states),
                ("_objToIndicate", Sprite(id + "_Icon", tile.transform).gameObject),
                ("_offerButton", Add<MenuItemOfferButton>(offer, ("_priceLabel", Text(id + "_Price", offer.transform)))));
            // items[dependency] throws KeyNotFoundException for a level whose tile has not been
            // built yet.
            var dependsOn = new List<MenuItemController>();
            foreach (var dependency in dependencies)
            {
                dependsOn.Add(items[dependency]);
            }
            // The controller is stored under its id so that later tiles can list it; building the
            // same id twice would replace the earlier entry.
            items[id] = Add<MenuItemController>(tile, ("View", view), ("_levelID", id), ("_dependencies", dependsOn));
        }

        /// <summary>The preview card of level 1 with its buttons, its repair level card and its hand hint.</summary>
        private static Transform Preview(Transform pages, SoftClosingScroll scroll)
        {
            // The card lies at x = 2 * PageWidth = 40, the third scroll page. Its hand sprite
            // starts at (1, -1) with a waypoint at (1.5, -1.5).
            var card = Obj("Preview", pages, 2 * PageWidth, 0);
            var hand = Sprite("PreviewHand", card.transform, 1, -1);
            var preview = Add<MenuChooseLevelPreview>(card,
                ("_levelId", GameLevelId.GameLevel1), ("LevelPosId", 2), ("_scroll", scroll),
                ("_hand", hand), ("_handWp", Obj("PreviewHandWp", card.transform, 1.5f, -1.5f).transform));

            // PreviewStart and PreviewComplete occupy the same spot and the same 3 by 2 size on
            // the card. The complete button's shadow and title background are children of the
            // card, not of the button.
            var start = PreviewButton("PreviewStart", card.transform, 0, 0, 3, 2);
            Add<LevelPreviewStartButton>(start, ("_levelPreview", preview), ("_levelId", LevelId.GameLevel1),
                ("_redPlay", Sprite("PreviewRedPlay", start.transform)), ("_bluePlay", Sprite("PreviewBluePlay", start.transform)));
            var replay = PreviewButton("PreviewComplete", card.transform, 0, 0, 3, 2);
            Add<LevelPreviewComplete>(replay, ("_levelPreview", preview), ("_levelId", LevelId.GameLevel1),
                ("_restartBtn", Obj("PreviewReplayIcon", replay.transform, 1.2f, 0.7f)),
                ("_shadow", Sprite("PreviewShadow", card.transform)), ("_titleBg", Sprite("PreviewTitleBg", card.transform, 0, 1.5f)));
            var restart = PreviewButton("PreviewRestart", card.transform, 2.2f, 1.5f, 1, 1);
            Add<LevelPreviewRestartButton>(restart, ("_levelPreview", preview), ("_levelId", LevelId.GameLevel1));
            // The two unlock buttons sit below the card at y = -2 and y = -3.5. The second has no
            // component of its own; OnTap sends its taps to UnlockLevel on the card.
            var unlock = PreviewButton("PreviewUnlock", card.transform, 0, -2, 3, 1);
            Add<LevelPreviewUnlockLevelButton>(unlock, ("_levelPreview", preview), ("_productType", ProductType.UnlockAllGameLevels),
                ("_priceLabel", Text("PreviewUnlockPrice", unlock.transform)));
            OnTap(PreviewButton("PreviewUnlockForScrews", card.transform, 0, -3.5f, 3, 1), card, "UnlockLevel");

            // The repair level card sits 6 to the right, and its shadow, title background and hand
            // repeat the main card's offsets shifted by 6. For example, the hand goes from (1, -1)
            // to (7, -1) and its waypoint from (1.5, -1.5) to (7.5, -1.5).
            var wff = PreviewButton("PreviewWFF", card.transform, 6, 0, 3, 2);
            var locker = Obj("PreviewWFFLocker", wff.transform);
            Add<LevelPreviewWFFButton>(wff, ("_levelPreview", preview), ("_levelId", LevelId.GameLevel1WFF),
                ("_shadow", Sprite("PreviewWFFShadow", card.transform, 6, 0)), ("_titleBg", Sprite("PreviewWFFTitleBg", card.transform, 6, 1.5f)),
                ("_locker", locker), ("_lockerParts", new List<GameObject> { Obj("PreviewWFFLockerBow", locker.transform) }),
                ("_lockerSprites", Sprites("PreviewWFFLockerSprite", locker.transform, 2)),
                ("_hand", Sprite("PreviewWFFHand", card.transform, 7, -1)), ("_handWp", Obj("PreviewWFFHandWp", card.transform, 7.5f, -1.5f).transform));
            // The unlock and reset buttons sit at (6, 3) and (-6, 3), and both take the preview as
            // _level.
            Add<UnlockWFFButton>(PreviewButton("UnlockWFFButton", card.transform, 6, 3, 1, 1), ("_level", preview));
            Add<ResetLevelButton>(PreviewButton("ResetLevelButton", card.transform, -6, 3, 1, 1), ("_level", preview));
            return card.transform;
        }

        /// <summary>
        /// A preview button is only a sprite at (x, y) with a width by height collider; each caller
        /// adds the component that handles its taps.
        /// </summary>
        private static GameObject PreviewButton(string name, Transform parent, float x, float y, float width, float height)
        {
            var go = Sprite(name, parent, x, y).gameObject;
            Collider(go, width, height);
            return go;
        }
    }
}
