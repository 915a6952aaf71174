// Builder of the GameLevel2 scene: the quest level (QuestLevel) with its chain of steps in order,
// the aquarium, clocks, fan and car, the safe and its chest, ending with the metal detector; the fish
// and the puppet; its win object.
using System.Collections.Generic;
using Com;
using Com.Game;
using Com.Game.Level2;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    /// <summary>
    /// Registers the GameLevel2 scene, a panel part and a win-object prefab, and on Create builds a
    /// QuestLevel whose quest objects are wired into one ordered Sequence. Each step is made by
    /// level.Quest with an index string, a scene object to tap or to use a part on (or null), and
    /// pairs of field names and values. Riddle puts the riddle and tip keys in front of those
    /// pairs, and Pick makes the pick-up steps. Tap and Use take their positions from the level's
    /// NextSpot through Spot, so the order of these calls decides where the objects land. Steps
    /// that others refer to are built first, and the sequence is activated from its first step.
    /// </summary>
    public static class GameLevel2Scene
    {
        public static void Register()
        {
            Engine.RegisterScene("GameLevel2", Create);
            // The screwdriver part is registered as a factory, and level 2 uses it on both the
            // filter and the fan motor.
            QuestLevel.RegisterPart(InventoryObjectType.Level2Screwdriver, () => QuestLevel.PanelPart(InventoryObjectType.Level2Screwdriver, 2, 2));
            // The win object is a lone sprite made with no parent.
            Engine.RegisterPrefab("Game/GameLevel2/winObj", () => Sprite("Level2WinItem", null).gameObject);
        }

        /// <summary>
        /// The riddle and tip keys come first, followed by the given pairs; for example
        /// Riddle("Start") yields ("_riddleKey", "GameLevel2.Start") and ("_tipKey",
        /// "GameLevel2.Start.Tip").
        /// </summary>
        private static (string, object)[] Riddle(string key, params (string, object)[] fields)
        {
            var all = new List<(string, object)> { ("_riddleKey", "GameLevel2." + key), ("_tipKey", "GameLevel2." + key + ".Tip") };
            all.AddRange(fields);
            return all.ToArray();
        }

        /// <summary>The next free spot that a part dragged from the panel reaches before the room scrolls (x of 6 at most).</summary>
        internal static TapSceneObject Tap(QuestLevel level, string name)
        {
            // Tap and Use are internal, so GameLevel3Scene can share them through its static
            // import; each call draws its spot from the level it is given.
            var spot = Spot(level);
            return level.Tap(name, spot.x, spot.y);
        }

        /// <summary>
        /// Works like Tap, but also passes the panel part that has to be used on the object; its
        /// spot is taken the same way.
        /// </summary>
        internal static UsePanelPartSceneObject Use(QuestLevel level, string name, InventoryObjectType part)
        {
            var spot = Spot(level);
            return level.Use(name, spot.x, spot.y, part);
        }

        /// <summary>
        /// Asks the level for its next spot, and if that spot's x is above 6 it discards it and
        /// returns the following spot as it comes. A first spot at x 7 thus costs two calls, while
        /// a spot at x 6 is kept.
        /// </summary>
        private static Vector2 Spot(QuestLevel level)
        {
            var spot = level.NextSpot();
            return spot.x > 6 ? level.NextSpot() : spot;
        }

        /// <summary>
        /// Makes a PickUpObject step on a tap target with the given name and sets its inventory
        /// type; it takes a spot through Tap like any other step.
        /// </summary>
        private static PickUpObject Pick(QuestLevel level, string index, string name, InventoryObjectType type)
        {
            return level.Quest<PickUpObject>(index, Tap(level, name), ("_inventoryObjectType", type));
        }

        private static void Create()
        {
            // The scene pieces below are parented to level.Room unless another parent is given.
            var level = QuestLevel.Create(GameLevelId.GameLevel2);
            var room = level.Room;

            // The aquarium and its look (condition 0: muddy and off, 1: lit, 2: filtered).
            var aquariumOff = Obj("AquariumOff", room);
            var aquariumOn = Obj("AquariumOn", room);
            var water = Sprite("Water", room);
            var waterline = Sprite("Waterline", room);
            // Mud and grime are one-item lists because their receivers take lists of sprites; the
            // mud list is shared by the aquarium look and the lamp step.
            var mud = new List<tk2dSprite> { Sprite("AquariumMud", room) };
            var grime = new List<tk2dSprite> { Sprite("AquariumGrime", room) };
            var filterSmoke = Obj("FilterSmoke", room);
            var bubbles = Obj("Bubbles", room).AddComponent<ParticleSystem>();
            // The bubbles are built with emission off, and the filter step receives this particle
            // system.
            bubbles.enableEmission = false;
            // The three colors go to the aquarium look in the order murky, lit, clear; lit is also
            // handed to the lamp step and clear to the filter step.
            Color murky = new Color(0.4f, 0.5f, 0.2f), lit = new Color(0.3f, 0.6f, 0.6f), clear = new Color(0.4f, 0.8f, 1f);
            var aquarium = level.AddObject<GameLevel2AddObjectAquarium>("AquariumLook", ("_mudSprites", mud), ("_offGO", aquariumOff),
                ("_onGO", aquariumOn), ("_water", water), ("_waterline", waterline), ("_waterColor1", murky), ("_waterColor2", lit), ("_waterColor3", clear));
            var fish = Obj("Fish", room, -3, 0);
            Add<GameLevel2Fish>(fish, ("_fish", Sprite("FishSprite", fish.transform).gameObject));
            var piranha1 = Sprite("Piranha1", room);
            var piranha2 = Sprite("Piranha2", room);

            // 1. The aquarium: the lamp, the filter, the glass and the fish food; a tap on it checks what is left.
            var q201 = level.Quest<GameLevel2StartCameraTransition>("201.StartCameraTransition", null, Riddle("Start"));
            var q202 = Pick(level, "202.FindLamp", "AquariumLamp", InventoryObjectType.Level2Lamp);
            // From here the steps mostly alternate between picking a part and using it on its
            // target; each Use or Tap argument takes its spot before the Quest call runs.
            var q203 = level.Quest<GameLevel2LampToAquarium>("203.LampToAquarium", Use(level, "AquariumLampSocket", InventoryObjectType.Level2Lamp), Riddle("LampToAquarium"));
            // The lamp step gets the same off and on objects, water, waterline and mud list as the
            // aquarium look, plus the look itself.
            var q204 = level.Quest<GameLevel2SwitchOnLamp>("204.SwitchOnLamp", Tap(level, "AquariumSwitch"), ("_offGO", aquariumOff),
                ("_onGO", aquariumOn), ("_water", water), ("_waterColor", lit), ("_waterline", waterline), ("_aquaruim", aquarium), ("_sprites", mud));
            // Steps like this one pass null as the scene object, so they have no tap or use target
            // of their own.
            var q205 = level.Quest<GameLevel2AfterLigthing>("205.AfterLigthing", null);
            var q206 = Pick(level, "206.FindScrewdriver", "Screwdriver", InventoryObjectType.Level2Screwdriver);
            var q207 = level.Quest<GameLevel2RepairingFilter>("207.RepairingFilter", Use(level, "AquariumFilter", InventoryObjectType.Level2Screwdriver), Riddle("RepairingFilter",
                ("_smoke", filterSmoke), ("_water", water), ("_waterColor", clear), ("_aquaruim", aquarium), ("_bublesParticles", bubbles)));
            var q208 = Pick(level, "208.FindBrush", "Brush", InventoryObjectType.Level2Brush);
            var q209 = level.Quest<GameLevel2ClearingAquarium>("209.ClearingAquarium", Use(level, "AquariumGlass", InventoryObjectType.Level2Brush), ("_grim", grime));
            var q210 = Pick(level, "210.FindFishFood", "FishFood", InventoryObjectType.Level2FishFoodPacket);
            var q211 = level.Quest<GameLevel2FishFooding>("211.FishFooding", Use(level, "AquariumTop", InventoryObjectType.Level2FishFoodPacket), Riddle("FishFooding",
                ("_piranha1", piranha1.transform), ("_piranha1Wp", Obj("Piranha1Wp", room, -4, -1).transform), ("_piranha2", piranha2.transform),
                ("_piranha2Wp", Obj("Piranha2Wp", room, -2, -1).transform), ("_piranhasSprites", new List<tk2dSprite> { piranha1, piranha2 })));
            // The ten aquarium steps form one sub-sequence, which later joins the group with the
            // state check.
            var aquariumSteps = level.Sequence("202.AquariumSteps", q202, q203, q204, q205, q206, q207, q208, q209, q210, q211);
            var q212 = level.Quest<GameLevel2AquariumState>("212.AquariumState", Tap(level, "Aquarium"), Riddle("AquariumState"));
            // The state check's report lists are built by Labels: the first names the lamp,
            // switch, filter and glass steps, the second only the feeding step. Those steps
            // therefore have to exist before this point.
            Set(q212, "_labels", Labels(q203, q204, q207, q209));
            Set(q212, "_labels2", Labels(q211));
            var q213 = level.Quest<GameLevel2AfterAquarium>("213.AfterAquarium", null);

            // 2. The clocks: the key winds them, the arrows go on, a tap starts them and the door opens.
            var q214 = Pick(level, "214.FindKey", "ClockKey", InventoryObjectType.Level2Key);
            var q215 = Pick(level, "215.FindArrows", "ClockArrows", InventoryObjectType.Level2ClocksArrows);
            // The key and arrow looks start invisible at alpha 0.
            var key = Sprite("ClockKeyLook", room);
            key.SetAlpha(0);
            var arrows = new List<tk2dSprite> { Sprite("ClockArrowsLook", room) };
            arrows.ForEach(a => a.SetAlpha(0));
            var q216 = level.Quest<GameLevel2KeyToClocks>("216.KeyToClocks", Use(level, "ClockKeyhole", InventoryObjectType.Level2Key), ("_key", key.transform), ("_keySprite", key));
            var q217 = level.Quest<GameLevel2ArrowsToClocks>("217.ArrowsToClocks", Use(level, "ClockFace", InventoryObjectType.Level2ClocksArrows), ("_arrows", arrows));
            var openDoor = Obj("ClockDoorOpen", room);
            // The open door starts inactive, and the clock step gets both doors.
            openDoor.SetActive(false);
            var q218 = level.Quest<GameLevel2UseClocks>("218.UseClocks", Tap(level, "Clock"), Riddle("UseClocks", ("_pendulumAnimator", Obj("Pendulum", room).AddComponent<Animator>()),
                ("_openDoor", openDoor), ("_closedDoor", Obj("ClockDoorClosed", room))));

            // 3. The fan: the car on its track, the propeller, the smoking motor, then the fan blows.
            var car = Obj("Car", room, 2, -3);
            // The car starts inactive; its two wheels are its children and go to the code step.
            car.SetActive(false);
            var wheels = new List<Transform> { Obj("CarWheel1", car.transform).transform, Obj("CarWheel2", car.transform).transform };
            var fanOn = Obj("FanOn", room);
            var fanParticles = Obj("FanParticles", fanOn.transform);
            fanOn.SetActive(false);
            var fanSmoke = Obj("FanSmoke", room);
            fanSmoke.SetActive(false);
            // Only the propeller's renderer is kept, and it starts disabled, so the propeller
            // exists but is not drawn.
            var propeller = Sprite("PropellerLook", room).GetComponent<Renderer>();
            propeller.enabled = false;
            // The balloon stays active and goes to the fan step as _ball and to the code step.
            var balloon = Obj("Balloon", room);
            var q219 = Pick(level, "219.FindCar", "ToyCar", InventoryObjectType.Level2Auto);
            var q220 = level.Quest<GameLevel2PlacedAuto>("220.PlacedAuto", Use(level, "CarTrack", InventoryObjectType.Level2Auto), ("_auto", car));
            var q221 = Pick(level, "221.FindPropeller", "Propeller", InventoryObjectType.Level2FanPropeller);
            var q222 = level.Quest<GameLevel2PlacePropeller>("222.PlacePropeller", Use(level, "FanHub", InventoryObjectType.Level2FanPropeller), ("_propellerSprites", new List<Renderer> { propeller }));
            // The fan motor takes the same screwdriver part as the filter.
            var q223 = level.Quest<GameLevel2RepairFan>("223.RepairFan", Use(level, "FanMotor", InventoryObjectType.Level2Screwdriver), ("_smoke", fanSmoke));
            var q224 = level.Quest<GameLevel2SwitchOnFan>("224.SwitchOnFan", Tap(level, "FanButton"), Riddle("SwitchOnFan", ("_onState", fanOn),
                ("_fanButton", Obj("FanButtonLook", room, 0, -2.4f)), ("_ball", balloon)));

            // 4. The car brings the code; the code opens the safe; the chest in it holds the metal detector.
            var code = Tap(level, "SafeCode");
            // The code step's tap target is the SafeCode object made just above, and its game
            // object is also passed as _code, together with the car, balloon, wheels and the fan's
            // particles.
            var q225 = level.Quest<GameLevel2PickUpCode>("225.PickUpCode", code, ("_inventoryObjectType", InventoryObjectType.Level2SafeCode), ("_auto", car),
                ("_ballon", balloon), ("_ball", balloon), ("_code", code.gameObject), ("_codeWp", Obj("SafeCodeWp", room, 5, 1).transform),
                ("_fanParticles", fanParticles), ("_wheels", wheels));
            // The chest is built before the safe because the safe's quest list holds it; in the
            // sequence it still follows the code-to-safe step.
            var chest = level.Quest<GameLevel2Chest>("227.Chest", Tap(level, "Chest"), ("_objToHide", new List<tk2dSprite> { Sprite("ChestClosed", room) }),
                ("_objToShow", new List<tk2dSprite> { Sprite("ChestOpen", room) }));
            // The safe is a generic ContainerAnimObject with a new Animator, and it is handed to
            // the code-to-safe step rather than listed in the main sequence.
            var safe = level.Quest<ContainerAnimObject>("226.Safe", Tap(level, "SafeDoor"), ("_animator", Obj("SafeAnim", room).AddComponent<Animator>()),
                ("_questObjects", new List<AbstractQuestObject> { chest }));
            var q226 = level.Quest<GameLevel2CodeToSafe>("226.CodeToSafe", Use(level, "SafeLock", InventoryObjectType.Level2SafeCode), Riddle("CodeToSafe",
                ("_safeLock", Obj("SafeLockLook", room)), ("_safeAnimObj", safe)));
            var loot = Obj("ChestLoot", room);
            // The loot starts inactive.
            loot.SetActive(false);
            var detector = level.Scene<TapSceneObject>("MetalDetector", 0, 0);
            // Once parented to the inactive loot, the detector is inactive in the hierarchy until
            // the loot is shown; passing false keeps its local position as it was made.
            detector.transform.SetParent(loot.transform, false);
            var q228 = level.Quest<GameLevel2MetalDetactor>("228.MetalDetactor", detector, Riddle("MetalDetactor",
                ("_inventoryObjectType", InventoryObjectType.Level2MetalDetector), ("_chestLoot", loot)));

            // The main sequence runs the start, then a group of the aquarium sub-sequence with its
            // state check, then the clocks, fan, car, safe, chest and detector. The aquarium group
            // gets the state check alone as its second list, while the clock group gets both clock
            // steps in both lists.
            var main = level.Sequence("Level2", q201, level.Group("212.AquariumGroup", new AbstractQuestObject[] { aquariumSteps, q212 }, new AbstractQuestObject[] { q212 }), q213,
                q214, q215, level.Group("216.ClockGroup", new AbstractQuestObject[] { q216, q217 }, new AbstractQuestObject[] { q216, q217 }), q218,
                q219, q220, q221, q222, q223, q224, q225, q226, chest, q228);
            QuestLevel.Activate(main, q201);
            // The guide lists nine of the steps, in the same order as they appear in the main
            // sequence.
            level.GuideSequence(q201, q203, q207, q211, q212, q218, q224, q226, q228);

            // The puppet walks with its waypoint and idles once off the screen.
            var petrushka = Obj("Petrushka", room);
            // UnityEngine.Camera.main must find a main camera that carries a tk2dCamera; otherwise
            // GetComponent is called on null and throws.
            Add<GameLevel2PetrushkaBody>(petrushka, ("_mainCamera", UnityEngine.Camera.main.GetComponent<tk2dCamera>()),
                ("_petrushkaWpt", Obj("PetrushkaWp", room, 12, 0).transform), ("_animator", petrushka.AddComponent<Animator>()));
        }

        /// <summary>The aquarium's report labels: a quest object and its label each.</summary>
        private static object Labels(params AbstractQuestObject[] objects)
        {
            // Reflection is needed here because ReportLabel is a non-public nested type; if that
            // type is not found, GetNestedType returns null and MakeGenericType throws.
            var type = typeof(GameLevel2AquariumState).GetNestedType("ReportLabel", System.Reflection.BindingFlags.NonPublic);
            // The list is built as a List of ReportLabel rather than a list of objects, so it can
            // be stored into a field of that list type.
            var list = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            foreach (var quest in objects)
            {
                var label = System.Activator.CreateInstance(type);
                // Each label gets only its QuestObject, and a call with no objects returns an
                // empty list.
                Set(label, "QuestObject", quest);
                list.Add(label);
            }
            return list;
        }
    }
}
