// Builder of the MenuMain scene: the main menu's controller, ambient animations, layout and buttons.
using System.Collections.Generic;
using Com;
using Com.MainMenu;
using Com.Scenes;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class MenuMainScene
    {
        public static void Register()
        {
            // MenuPopups is registered with this scene; it supplies both the popup prefabs and the
            // labelled Button helper used at the end of Create.
            Engine.RegisterScene("MenuMain", Create);
            MenuPopups.Register();
        }

        private static void Create()
        {
            Camera();
            // A bottom banner is requested before the menu objects are built.
            StorePopups.Banners(Com.Services.Advertisment.AdType.Banner_bottom);
            var menu = Obj("MainMenu");
            menu.AddComponent<MainMenuController>();
            var lamps = new List<MainMenuLampLights>();
            // The two lamps sit at x = 0 and 2, y = 3. Their sprite name prefixes are LampLight0_
            // and LampLight1_.
            for (int i = 0; i < 2; i++)
            {
                var lamp = Obj("Lamp" + i, menu.transform, i * 2, 3);
                lamps.Add(Add<MainMenuLampLights>(lamp, ("_sprites", Sprites("LampLight" + i + "_", lamp.transform, 1))));
            }
            var sparks = Obj("Sparks", menu.transform);
            var water = Obj("FixedWater", menu.transform);
            // The fixed water starts inactive and is handed to the animation controller as the
            // only entry of _fixedWater.
            water.SetActive(false);
            var banks = new List<MainMenuWaterLevel>();
            // The banks lie at x = -6 + i * 12, which gives -6 and 6 at y = -3. Each bank gets its
            // water child and the position range -0.5 to 0.3.
            for (int i = 0; i < 2; i++)
            {
                var bank = Obj("Bank" + i, menu.transform, -6 + i * 12, -3);
                banks.Add(Add<MainMenuWaterLevel>(bank, ("_objectWithWater", Obj("Bank" + i + "Water", bank.transform)), ("_minPosition", -0.5f), ("_maxPosition", 0.3f)));
            }
            // The animation controller gathers the lamps, banks, indicators and the two spark
            // spawn points at (-4, 2) and (4, 2). Sparks are placed under the Sparks object.
            Add<MainMenuAnimationController>(menu,
                ("_fixedWater", new List<GameObject> { water }),
                ("_lamps", lamps),
                ("_indicator", Obj("Indicator", menu.transform, -3, 1)),
                ("_arm", Obj("Arm", menu.transform, 3, 1)),
                ("_banksWithWater", banks),
                ("_greenIndicator", Obj("GreenIndicator", menu.transform, -3, -1).AddComponent<MeshRenderer>()),
                ("_sparksSpawn", new List<Transform> { Obj("SparkSpawn0", menu.transform, -4, 2).transform, Obj("SparkSpawn1", menu.transform, 4, 2).transform }),
                ("_sparksParent", sparks.transform),
                ("_sparksPrefab", Engine.Asset(() => Obj("Spark"))));

            var titles = Obj("Titles", menu.transform);
            // The platform controller gets the left and right anchors at (-8, 4) and (8, 4) and
            // the two titles at y = 2 and y = -2.
            Add<MainMenuPlatformController>(titles,
                ("_anchors", new List<Transform> { Obj("AnchorLeft", titles.transform, -8, 4).transform, Obj("AnchorRight", titles.transform, 8, 4).transform }),
                ("_questTitle", Obj("QuestTitle", titles.transform, 0, 2).transform),
                ("_fixikiTitle", Obj("FixikiTitle", titles.transform, 0, -2).transform));

            // Play changes the level to MenuChooseLevel. The other three buttons carry popup ids,
            // and MenuPopups.Register registers prefabs for the same three popups.
            MenuPopups.Button<LevelChangerButton>("PlayButton", menu.transform, 0, -3.5f, "MainMenu.Play", ("_levelId", LevelId.MenuChooseLevel));
            MenuPopups.Button<CommonPopupOpenButton>("SettingsButton", menu.transform, -7.5f, 4, "MainMenu.Settings", ("_popupId", PopupId.CommonSettings));
            MenuPopups.Button<CommonPopupOpenButton>("AuthorsButton", menu.transform, -7.5f, 2.5f, "MainMenu.Authors", ("_popupId", PopupId.CommonAuthors));
            MenuPopups.Button<CommonPopupOpenButton>("AnotherAppsButton", menu.transform, 7.5f, 4, "MainMenu.AnotherApps", ("_popupId", PopupId.CommonAnotherApps));
        }
    }
}
