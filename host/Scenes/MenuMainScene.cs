// Builder of the MenuMain scene: the main menu's controller, ambient animations and layout.
using System.Collections.Generic;
using Com.MainMenu;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class MenuMainScene
    {
        public static void Register()
        {
            Engine.RegisterScene("MenuMain", Create);
        }

        private static void Create()
        {
            Camera();
            var menu = Obj("MainMenu");
            menu.AddComponent<MainMenuController>();
            var lamps = new List<MainMenuLampLights>();
            for (int i = 0; i < 2; i++)
            {
                var lamp = Obj("Lamp" + i, menu.transform, i * 2, 3);
                lamps.Add(Add<MainMenuLampLights>(lamp, ("_sprites", Sprites("LampLight" + i + "_", lamp.transform, 1))));
            }
            var sparks = Obj("Sparks", menu.transform);
            var water = Obj("FixedWater", menu.transform);
            water.SetActive(false);
            Add<MainMenuAnimationController>(menu,
                ("_fixedWater", new List<GameObject> { water }),
                ("_lamps", lamps),
                ("_indicator", Obj("Indicator", menu.transform, -3, 1)),
                ("_arm", Obj("Arm", menu.transform, 3, 1)),
                ("_greenIndicator", Obj("GreenIndicator", menu.transform, -3, -1).AddComponent<MeshRenderer>()),
                ("_sparksSpawn", new List<Transform> { Obj("SparkSpawn0", menu.transform, -4, 2).transform, Obj("SparkSpawn1", menu.transform, 4, 2).transform }),
                ("_sparksParent", sparks.transform),
                ("_sparksPrefab", Engine.Asset(() => Obj("Spark"))));

            var titles = Obj("Titles", menu.transform);
            Add<MainMenuPlatformController>(titles,
                ("_anchors", new List<Transform> { Obj("AnchorLeft", titles.transform, -8, 4).transform, Obj("AnchorRight", titles.transform, 8, 4).transform }),
                ("_questTitle", Obj("QuestTitle", titles.transform, 0, 2).transform),
                ("_fixikiTitle", Obj("FixikiTitle", titles.transform, 0, -2).transform));
        }
    }
}
