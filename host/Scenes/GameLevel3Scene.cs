// Builder of the GameLevel3 scene: the quest level (QuestLevel) with its chain of steps in order,
// the DVD and TV, the memo picture, the wire and socket, the metal-detector bolt hunt, the camera and
// photo frame, the puzzle popup, ending with the chip; its parts, popup and win object.
using System.Collections.Generic;
using Com;
using Com.Game;
using Com.Game.Level3;
using UnityEngine;
using static Host.Build;
using static Host.Scenes.GameLevel2Scene;

namespace Host.Scenes
{
    /// <summary>
    /// Registers the GameLevel3 scene with two panel parts, the puzzle popup and the win object,
    /// and on Create builds a QuestLevel whose steps run in one Sequence. Steps are made by
    /// level.Quest with an index, a tap or use target from the Tap and Use of GameLevel2Scene, and
    /// field pairs, with Riddle adding the riddle and tip keys. BoltsCount ties together the metal
    /// detector's counts, the bolts part's renderers and the bolts hidden in the room. Some steps
    /// hold references to others, so those are built first. Two links are closed with Set once both
    /// ends exist.
    /// </summary>
    public static class GameLevel3Scene
    {
        /// <summary>
        /// Raising this above 3 also needs more entries in boltSpots in Create, which the same loop
        /// counter indexes.
        /// </summary>
        private const int BoltsCount = 3;

        public static void Register()
        {
            Engine.RegisterScene("GameLevel3", Create);
            QuestLevel.RegisterPart(InventoryObjectType.Level3MetalDetector, () =>
            {
                // The part is named after its inventory type and gets a 0.8 by 0.8 collider and a
                // looping audio source.
                var go = Obj(InventoryObjectType.Level3MetalDetector.ToString());
                Collider(go, 0.8f, 0.8f);
                Sprite("MetalDetectorSprite", go.transform);
                var audio = go.AddComponent<AudioSource>();
                audio.loop = true;
                // Both usage counts start at BoltsCount, one for each bolt hidden in the room.
                Add<MetalDetectorInstrument>(go, ("_panelPart", InventoryObjectType.Level3MetalDetector), ("_usageCount", BoltsCount), ("_usageCountLigth", BoltsCount),
                    ("_animator", go.AddComponent<Animator>()), ("_audioSource", audio));
                return go;
            });
            QuestLevel.RegisterPart(InventoryObjectType.Level3Bolts, () =>
            {
                var go = Obj(InventoryObjectType.Level3Bolts.ToString());
                Collider(go, 0.8f, 0.8f);
                var bolts = new List<Renderer>();
                // One renderer per bolt is made and disabled, so the part starts with no bolt
                // drawn; with 3 bolts they are named BoltsPartBolt0 to BoltsPartBolt2.
                for (int i = 0; i < BoltsCount; i++)
                {
                    var bolt = Sprite("BoltsPartBolt" + i, go.transform).GetComponent<Renderer>();
                    bolt.enabled = false;
                    bolts.Add(bolt);
                }
                Add<BoltsInstrument>(go, ("_panelPart", InventoryObjectType.Level3Bolts), ("_bolts", bolts));
                return go;
            });
            // The popup prefab is registered under its path with PuzzlePopup as its factory.
            Engine.RegisterPrefab("Game/GameLevel3/_GamePopups/PuzzleGame", PuzzlePopup);
            Engine.RegisterPrefab("Game/GameLevel3/winObj", () => Sprite("Level3WinItem", null).gameObject);
        }

        /// <summary>
        /// Works like the Riddle of GameLevel2Scene but with the GameLevel3 prefix, so
        /// Riddle("TapDvd") gives GameLevel3.TapDvd and GameLevel3.TapDvd.Tip.
        /// </summary>
        private static (string, object)[] Riddle(string key, params (string, object)[] fields)
        {
            var all = new List<(string, object)> { ("_riddleKey", "GameLevel3." + key), ("_tipKey", "GameLevel3." + key + ".Tip") };
            all.AddRange(fields);
            return all.ToArray();
        }

        private static PickUpObject Pick(QuestLevel level, string index, string name, InventoryObjectType type)
        {
            // The spot comes through GameLevel2Scene.Tap, so pick-ups share the level's spot order
            // with every other step.
            return level.Quest<PickUpObject>(index, Tap(level, name), ("_inventoryObjectType", type));
        }

        private static List<tk2dSprite> Hidden(string name, Transform room)
        {
            // Returns a one-sprite list with the sprite at alpha 0, and callers that need the
            // sprite itself take element 0.
            var sprite = Sprite(name, room);
            sprite.SetAlpha(0);
            return new List<tk2dSprite> { sprite };
        }

        private static void Create()
        {
            var level = QuestLevel.Create(GameLevelId.GameLevel3);
            var room = level.Room;

            // 1. The DVD player opens, takes the disk, and the remote turns the TV on.
            var q301 = level.Quest<GameLevel3StartCameraTransition>("301.StartCameraTransition", null, Riddle("Start"));
            // The DVD tray is made once and handed to both the open step and the disk-placed step.
            var dvd = Obj("DvdTray", room, -2.2f, 0);
            var q302 = level.Quest<GameLevel3TapDvd>("302.TapDvd", Tap(level, "DvdPlayer"), Riddle("TapDvd"));
            var q303 = Pick(level, "303.FindDisk", "Disk", InventoryObjectType.Level3DiskClear);
            var q304 = level.Quest<GameLevel3OpenDVD>("304.OpenDVD", Tap(level, "DvdButton"), ("_DVD", dvd));
            var closedSlot = Use(level, "DvdClosedSlot", InventoryObjectType.Level3DiskClear);
            // The closed slot is a use target marked as not used and given the try-disk component.
            // Its step points back to the open step through _playerBrokenQO.
            closedSlot.IsNotUsed = true;
            closedSlot.gameObject.AddComponent<GameLevel3TryUseDisk>();
            var q305 = level.Quest<NotUsePanelPartQuestObject>("305.TryUseDisk", closedSlot, Riddle("TryUseDisk", ("_playerBrokenQO", q304)));
            // The disk-placed step takes the try-disk step as its _completeDvdState.
            var q306 = level.Quest<GameLevel3DiskPlaced>("306.DiskPlaced", Use(level, "DvdDiskSlot", InventoryObjectType.Level3DiskClear), ("_DVD", dvd),
                ("_disk", Hidden("DvdDisk", room)[0]), ("_completeDvdState", q305));
            var q307 = Pick(level, "307.FindRemote", "Remote", InventoryObjectType.Level3TVRemote);
            var q308 = level.Quest<GameLevel3TurnOnTV>("308.TurnOnTV", Use(level, "TV", InventoryObjectType.Level3TVRemote), Riddle("TurnOnTV", ("_tvScreenSprites", Hidden("TvScreen", room))));

            // 2. The memo picture on the TV shows the fruit; the box, the wire, the socket, the iron and the jar.
            var fruit = Sprite("MemoFruit", room, 3, -3);
            // The fruit and the big fruit both start invisible.
            fruit.SetAlpha(0);
            var bigFruit = Sprite("MemoBigFruit", room);
            bigFruit.SetAlpha(0);
            // The memo step has no scene object; it gets a question-mark text, a puff factory and
            // the room as parent.
            var q309 = level.Quest<GameLevel3MemoImage>("309.MemoImage", null, ("_fruitSprite", fruit), ("_questionMark", Text("MemoQuestion", room, "?")),
                ("_puffsAnimPrefab", Engine.Asset(() => Obj("MemoPuff"))), ("_parent", room), ("_bigFruit", bigFruit.gameObject), ("_bigFruitSprite", bigFruit));
            var q310 = level.Quest<GameLevel3OpenBox>("310.OpenBox", Tap(level, "Box"), ("_toHide", new List<tk2dSprite> { Sprite("BoxClosed", room) }), ("_toShow", Hidden("BoxOpen", room)));
            var q311 = Pick(level, "311.FindTape", "Tape", InventoryObjectType.Level3InsulatingTape);
            var mask = Obj("WireMask", room);
            // The wire mask starts inactive and is shared by the repair step and the plug step.
            mask.SetActive(false);
            var q312 = level.Quest<GameLevel3RepairWire>("312.RepairWire", Use(level, "Wire", InventoryObjectType.Level3InsulatingTape), Riddle("RepairWire",
                ("_tape", Hidden("WireTape", room)[0]), ("_mask", mask)));
            var q313 = level.Quest<GameLevel3PlacedSocket>("313.PlacedSocket", Tap(level, "Plug"), ("_objToShow", Hidden("PlugIn", room)),
                ("_objToHide", new List<tk2dSprite> { Sprite("PlugOut", room) }), ("_mask", mask));
            var q314 = level.Quest<GameLevel3TapIron>("314.TapIron", Tap(level, "Iron"), ("_animator", Obj("IronAnim", room).AddComponent<Animator>()));
            var q315 = level.Quest<GameLevel3OpenDrugs>("315.OpenDrugs", Tap(level, "DrugsJar"), ("_drugsCap", Sprite("DrugsCap", room)));
            var q316 = Pick(level, "316.FindMetalDetector", "MetalDetector", InventoryObjectType.Level3MetalDetector);

            // 3. The bolt hunt: the detector finds the hidden bolts; the first goes to the inventory, the others add to it.
            level.AddObject<GameLevel3AddObjectBolts>("BoltsCount");
            // This list collects the bolt steps in order and later serves as both lists of the
            // bolts group.
            var bolts = new List<AbstractQuestObject>();
            // There is one spot per bolt: left at (-5, 2), middle at (0, -2.5) and right at (5,
            // 2).
            var boltSpots = new[] { new Vector2(-5, 2), new Vector2(0, -2.5f), new Vector2(5, 2) };
            for (int i = 0; i < BoltsCount; i++)
            {
                // Names count from 1, so i of 0 gives Bolt1, Bolt1Sprite and the index 317.Bolt1.
                var go = Obj("Bolt" + (i + 1), room, boltSpots[i].x, boltSpots[i].y);
                Collider(go, 0.8f, 0.8f);
                Sprite("Bolt" + (i + 1) + "Sprite", go.transform);
                var particles = go.AddComponent<ParticleSystem>();
                // Each bolt's particles start with emission off.
                particles.enableEmission = false;
                // The bolt is placed at its own spot rather than through Tap or Use; it waits for
                // the metal detector and has the room as its part waypoint.
                var sceneObject = Add<GameLevel3BoltSceneObject>(go, ("_panelPartToUse", InventoryObjectType.Level3MetalDetector), ("_panelPartWp", room), ("_particles", particles));
                var bolt = level.Quest<GameLevel3BoltQuestObject>("317.Bolt" + (i + 1), sceneObject, ("_inventoryObjectType", InventoryObjectType.Level3Bolts));
                // The quest object needs the scene object first, so the scene object's link back
                // to it can only be set here, once both exist.
                Set(sceneObject, "_boltQuestObject", bolt);
                bolts.Add(bolt);
            }
            // Only the first bolt carries the riddle and tip keys, the same ones Riddle("Bolts")
            // would make, and it is the bolt listed in the guide.
            Set(bolts[0], "_riddleKey", "GameLevel3.Bolts");
            Set(bolts[0], "_tipKey", "GameLevel3.Bolts.Tip");
            // The placed bolts on the cover start invisible.
            var q318 = level.Quest<GameLevel3BoltsPlaced>("318.BoltsPlaced", Use(level, "CoverHoles", InventoryObjectType.Level3Bolts), ("_bolts", Hidden("CoverBolts", room)));
            var q319 = Pick(level, "319.FindScrewdriver", "Screwdriver", InventoryObjectType.Level3Screwdriver);
            // The screwdriver step gets the cover, a waypoint at (1, 0) for when it completes, and
            // one cover bolt.
            var q320 = level.Quest<GameLevel3ScrewBolts>("320.ScrewBolts", Use(level, "CoverScrews", InventoryObjectType.Level3Screwdriver), Riddle("ScrewBolts",
                ("_cover", Obj("Cover", room)), ("_onCompleteCoverWp", Obj("CoverWp", room, 1, 0).transform), ("_bolts", new List<Transform> { Obj("CoverBolt", room).transform })));

            // 4. The camera gets its battery and the flash drive, which fills and goes to the photo frame with its battery.
            var q321 = Pick(level, "321.FindCameraBattery", "CameraBattery", InventoryObjectType.Level3CameraBattery);
            var q322 = level.Quest<GameLevel3PlacedCameraBattery>("322.PlacedCameraBattery", Use(level, "Camera", InventoryObjectType.Level3CameraBattery), Riddle("PlacedCameraBattery",
                ("_lowBattery", Sprite("CameraLowBattery", room)), ("_fullBattery", Hidden("CameraFullBattery", room)[0])));
            var q323 = Pick(level, "323.FindFlashDrive", "FlashDrive", InventoryObjectType.Level3FlashDrive);
            var progress = Obj("FlashProgressPopup", room);
            // The full-flash step is built before the camera-slot step because that step refers to
            // it as _pickUppedFlash. The progress bar is added while the step's arguments are
            // built.
            var q325 = level.Quest<GameLevel3PickUpFullFlash>("325.PickUpFullFlash", Tap(level, "CameraFlashDrive"), ("_inventoryObjectType", InventoryObjectType.Level3FlashDriveFull),
                ("_flashLamp", Sprite("CameraFlashLamp", room)), ("_popup", progress), ("_progressBar", progress.AddComponent<tk2dUIProgressBar>()),
                ("_popupFrames", Obj("FlashProgressFrames", progress.transform)));
            // The progress popup is hidden only after the step has taken it and its frames child.
            progress.SetActive(false);
            var q324 = level.Quest<GameLevel3PlacedFlashDriveToCamera>("324.PlacedFlashDriveToCamera", Use(level, "CameraSlot", InventoryObjectType.Level3FlashDrive),
                ("_flashDriveSprites", Hidden("CameraFlashDriveLook", room)), ("_pickUppedFlash", q325));
            var q326 = Pick(level, "326.FindPhotoFrameBattery", "PhotoFrameBattery", InventoryObjectType.Level3PhotoFrameBattery);
            // The code image starts invisible and is shared by both photo-frame steps.
            var code = Hidden("PhotoFrameCode", room)[0];
            var q327 = level.Quest<GameLevel3PlacedFlashDriveToPhotoFrame>("327.PlacedFlashDriveToPhotoFrame", Use(level, "PhotoFrameSlot", InventoryObjectType.Level3FlashDriveFull),
                ("_flashDriveSprites", Hidden("PhotoFrameFlashDrive", room)), ("_codeImage", code));
            var q328 = level.Quest<GameLevel3PlacedPhotoFrameBattery>("328.PlacedPhotoFrameBattery", Use(level, "PhotoFrame", InventoryObjectType.Level3PhotoFrameBattery),
                ("_flashDrive", q327), ("_batteryImage", Hidden("PhotoFrameBatteryLook", room)[0]), ("_codeImage", code));
            // The battery step already holds the flash-drive step, so the reverse link can only be
            // set now that both exist.
            Set(q327, "_battery", q328);

            // 5. The puzzle box opens to the code; swiping the pieces away frees the chip.
            var q329 = level.Quest<GamePopupQuestObject>("329.Puzzle", Tap(level, "PuzzleBox"), Riddle("Puzzle", ("_popupId", PopupId.GameLevel3Puzzle)));
            // The chip pick-up is a step of its own type, with the riddle keys and the chip as its
            // inventory type.
            var q330 = level.Quest<GameLevel3PickUpChip>("330.PickUpChip", Tap(level, "Chip"), Riddle("PickUpChip", ("_inventoryObjectType", InventoryObjectType.Level3Chip)));

            // The DVD group has the open and try-disk steps, with the open step alone as its
            // second list; the bolts and photo-frame groups use the same members in both lists.
            var main = level.Sequence("Level3", q301, q302, q303, level.Group("304.DvdGroup", new AbstractQuestObject[] { q304, q305 }, new AbstractQuestObject[] { q304 }),
                q306, q307, q308, q309, q310, q311, q312, q313, q314, q315, q316, level.Group("317.BoltsGroup", bolts.ToArray(), bolts.ToArray()), q318, q319, q320,
                q321, q322, q323, q324, q325, q326, level.Group("327.PhotoFrameGroup", new AbstractQuestObject[] { q327, q328 }, new AbstractQuestObject[] { q327, q328 }),
                q329, q330);
            QuestLevel.Activate(main, q301);
            // The guide takes nine steps, including the first bolt, in sequence order.
            level.GuideSequence(q301, q302, q308, q312, bolts[0], q320, q322, q329, q330);
        }

        /// <summary>The puzzle mini-game: pieces to swipe off the screen, each with its collider and sprite.</summary>
        private static GameObject PuzzlePopup()
        {
            // The popup is a BasePopupWindow holding a close button at (8, 4) and three pieces,
            // all placed with QuestLevel.PopupZ.
            var go = Obj("PopupPuzzle");
            go.AddComponent<BasePopupWindow>();
            var close = Obj("PuzzleClose", go.transform, 8, 4, QuestLevel.PopupZ);
            Collider(close);
            // The close button carries PopupId.None rather than the puzzle's id.
            Add<GamePopupCloseButton>(close, ("_id", PopupId.None));
            var pieces = new List<GameLevel3Puzzle>();
            for (int i = 0; i < 3; i++)
            {
                // The pieces sit at x -3, 0 and 3, and each gets a 2.5 by 2.5 collider.
                var piece = Obj("PuzzlePiece" + i, go.transform, -3 + 3 * i, 0, QuestLevel.PopupZ);
                Collider(piece, 2.5f, 2.5f);
                Sprite("PuzzlePiece" + i + "Sprite", piece.transform);
                pieces.Add(piece.AddComponent<GameLevel3Puzzle>());
            }
            // The controller gets the pieces in creation order.
            Add<GameLevel3PuzzleController>(go, ("_puzzles", pieces));
            return go;
        }
    }
}
