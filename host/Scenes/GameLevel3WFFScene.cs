// Builder of the GameLevel3WFF scene: the repair level's frame (WffParts) and the room's items.
using System.Collections.Generic;
using Com.GameWFF;
using UnityEngine;
using static Host.Build;
using static Host.Scenes.WffParts;

namespace Host.Scenes
{
    /// <summary>
    /// Register must run before the scene is built: it hands Create to the engine under the name
    /// GameLevel3WFF and also registers the shared WffParts prefabs that Create relies on.
    /// </summary>
    public static class GameLevel3WFFScene
    {
        public static void Register()
        {
            Engine.RegisterScene("GameLevel3WFF", Create);
            WffParts.Register();
        }

        private static void Create()
        {
            // WffParts.Create builds the level's shared frame, and its result is the container
            // that each Item call below places its object into.
            var items = WffParts.Create();
            // Fields pairs each private field name with its value, so the names must match the
            // component's fields exactly. The two ball path points sit at local (0, 1) and (1, 0)
            // and go into _wpPath in that order.
            var cactus = Item<WFF3CactusBall>(items, "CactusBall", 1, 0);
            Fields(cactus, ("_ball", Obj("Ball", cactus.transform)), ("_btnOn", Renderer("CactusButtonOn", cactus.transform)), ("_spring", Obj("Spring", cactus.transform)),
                ("_wpPath", new List<Transform> { Obj("BallPath0", cactus.transform, 0, 1).transform, Obj("BallPath1", cactus.transform, 1, 0).transform }));

            var fan = Item<WFF3Fan>(items, "Fan", 4, 0);
            Fields(fan, ("_blades", Obj("Blades", fan.transform)), ("_lamps", Obj("Lamps", fan.transform)), ("_lampOn", Renderer("FanLampOn", fan.transform)),
                ("_btnOn", Renderer("FanButtonOn", fan.transform)), ("_btnOff", Renderer("FanButtonOff", fan.transform)));

            var lamp = Item<WFF3FanLamp>(items, "FanLamp", 5, 0);
            Fields(lamp, ("_btnOn", Renderer("LampButtonOn", lamp.transform)), ("_btnOff", Renderer("LampButtonOff", lamp.transform)), ("_lampShine", Obj("LampShine", lamp.transform)));

            var hatch = Item<WFF3Hatch>(items, "Hatch", 1, 1);
            // The hatch's collider list holds only the BoxCollider found on the hatch's own
            // object.
            Fields(hatch, ("_colliders", new List<BoxCollider> { hatch.GetComponent<BoxCollider>() }));
        }
    }
}
