// What the three repair-level scenes share: the camera, the controller with its scene-part places,
// the inventory, the progress view, the dedus, the screws counter and the level's services; the
// level's items; and the prefabs these scenes load (scene and panel parts, the broken item's
// marker and info bubble, the done popup).
using System;
using System.Collections.Generic;
using Com;
using Com.Game;
using Com.GameWFF;
using Com.Services.Advertisment.Additional;
using Com.Services.Statistics.Modules;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class WffParts
    {
        /// <summary>
        /// Number of inventory slots laid out along the panel at x = -8.5 + 1.5 * i, so slot 0 sits
        /// at -8.5 and slot 4 at -2.5.
        /// </summary>
        private const int Slots = 5;

        /// <summary>Item columns: the middle one stays free for the done popup's button.</summary>
        private static readonly float[] Columns = { -8, -5, -2, 2, 5, 8 };

        /// <summary>
        /// Registers the prefab factories for the repair scenes: for every name in
        /// WorkForFixikBreakingInnerStepType, a scene part and a panel part under paths ending in
        /// that name, then the broken item's marker, its info bubble and the done popup.
        /// </summary>
        public static void Register()
        {
            foreach (var type in Enum.GetNames(typeof(WorkForFixikBreakingInnerStepType)))
            {
                // Each lambda captures the foreach variable, which C# gives a fresh copy per
                // iteration, so each factory builds the part for its own name.
                Engine.RegisterPrefab("Game/WFF/SceneParts/" + type, () => ScenePart(type));
                Engine.RegisterPrefab("Game/WFF/PanelParts/" + type, () => PanelPart(type));
            }
            Engine.RegisterPrefab(BrokenWFFItem.BrokenItemDrytsTytsPath, () =>
            {
                // The marker is a tappable object: a collider, a sprite child and the
                // DrytsTytsSceneObject behaviour on the root.
                var go = Obj("DrytsTyts");
                Collider(go);
                Sprite("DrytsTytsSprite", go.transform);
                go.AddComponent<DrytsTytsSceneObject>();
                return go;
            });
            Engine.RegisterPrefab(BrokenWFFItem.BrokenItemInfoBublePath, InfoBuble);
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupWffDone", DonePopup);
        }

        /// <summary>The scene without its items; returns the parent of the items.</summary>
        public static Transform Create()
        {
            // The scene's camera gets GameWFFCamera added beside its Camera component.
            Camera().gameObject.AddComponent<GameWFFCamera>();
            var gui = Obj("Gui").transform;
            // The top row of the GUI is at y 4.6: the screws counter on the right at x 7.5, the
            // back button on the left at x -8.5, and the progress view in the middle.
            CommonPrefabs.ScrewsCounter(gui, 7.5f, 4.6f);
            StorePopups.BackWithAd(gui, -8.5f, 4.6f);

            var progress = Obj("ProgressView", gui, 0, 4.6f);
            // The progress bar component is added to the same object as the view, and the label is
            // a child text; the game controller below receives this view as _progressView.
            var progressView = Add<GameProgressView>(progress,
                ("_progressBar", progress.AddComponent<tk2dUIProgressBar>()),
                ("_label", Text("ProgressLabel", progress.transform)));

            var dedus = Obj("Dedus", gui);
            var figure = Obj("DedusFigure", dedus.transform);
            // The congratulation figure is a child holding the one dedus sprite, with its show
            // place at x -7 under the dedus root.
            Add<DedusCongratulations>(dedus,
                ("_dedusObject", figure),
                ("_dedusSprites", new List<tk2dSprite> { Sprite("DedusSprite", figure.transform) }),
                ("_showWp", Obj("DedusShowPlace", dedus.transform, -7, 0).transform),
                ("_drytsTyts", Obj("DedusDrytsTyts", dedus.transform)));

            var inventory = Obj("Inventory", gui);
            var panel = Obj("InventoryPanel", inventory.transform, 0, -4.5f);
            var slots = new List<InventoryWp>();
            for (int i = 0; i < Slots; i++)
            {
                // The shown panel's pomogator stands in the first free slot: the first slot is its resting place.
                slots.Add(new InventoryWp(Obj("Slot" + i, panel.transform, -8.5f + 1.5f * i).transform));
            }
            // The pomogator starts at x -8.5, the same x as slot 0, and _pomogatorStep of 1.5
            // equals the slot spacing, so one step moves it exactly one slot.
            var pomogator = Obj("InventoryButton", inventory.transform, -8.5f, -4.5f);
            Collider(pomogator);
            pomogator.AddComponent<InventoryOpenButton>();
            Sprite("PomogatorSprite", pomogator.transform);
            // The same pomogator transform is passed as both _pomogator and _pomogatorWp;
            // picked-up objects are parented to a separate GUI child.
            Add<WorkForFixikInventoryController>(inventory,
                ("_panel", Add<WorkForFixikInventoryPanel>(panel, ("_inctrumentsWPs", slots),
                    ("_sprites", new List<tk2dSprite> { Sprite("PanelBg", panel.transform, 0, -0.5f) }))),
                ("_pomogator", pomogator.transform),
                ("_pomogatorAnimator", pomogator.AddComponent<Animator>()),
                ("_pomogatorStep", new Vector3(1.5f, 0, 0)),
                ("_pickUpedObjectsWp", Obj("PickUpedObjects", gui).transform),
                ("_pomogatorWp", pomogator.transform));

            // One scene-part place per column, six in all at y -3, created at the scene root
            // because the parent is null.
            var places = new List<Transform>();
            for (int i = 0; i < Columns.Length; i++)
            {
                places.Add(Obj("PartPlace" + i, null, Columns[i], -3).transform);
            }
            Add<WorkForFixikGameController>(Obj("GameController"), ("_scenePartsWps", places), ("_progressView", progressView));

            var services = Obj("LevelServices");
            services.AddComponent<WFFGameLevelStatistic>();
            services.AddComponent<GameShowAd>();
            // The returned Items root is the parent to pass to Item<T> for each of the level's
            // items.
            return Obj("Items").transform;
        }

        /// <summary>
        /// An item at a column and row (0 top, 1 bottom) with its collider and animator; a breakable
        /// one is named after its breaking id and has a broken look for each inner breaking.
        /// </summary>
        public static T Item<T>(Transform items, string name, int column, int row) where T : BaseAnimatedObject
        {
            // Column indexes Columns, so it must be 0 to 5 or the array access throws. Row 0 gives
            // y 2.2 and any other value gives -1, not only 1.
            var go = Obj(name, items, Columns[column], row == 0 ? 2.2f : -1);
            Collider(go);
            Sprite(name + "Sprite", go.transform);
            var item = Add<T>(go, ("_animator", go.AddComponent<Animator>()));
            if (item is BrokenWFFItem broken)
            {
                // The object's name must spell a WorkForFixikBreakingId member exactly, since
                // Enum.Parse is case-sensitive here and throws on an unknown name.
                broken.BreakingId = (WorkForFixikBreakingId)Enum.Parse(typeof(WorkForFixikBreakingId), name);
                var look = Sprite(name + "Broken", go.transform);
                // The broken sprite is listed to be shown when the state starts and hidden when
                // the item is repaired.
                var state = new BrokenItemState
                {
                    _startCondition = new BrokenItemStateTransition { _toShow = { look } },
                    _onRepairCondition = new BrokenItemStateTransition { _toHide = { look } }
                };
                // Both list entries are the same BrokenItemState object, so both inner breakings
                // use the one broken sprite.
                Set(item, "_itemStates", new List<BrokenItemState> { state, state });
            }
            return item;
        }

        /// <summary>Sets serialized fields of a component already added.</summary>
        public static void Fields(Component component, params (string field, object value)[] fields)
        {
            // Fields are set in the given order, so a later pair naming the same field is applied
            // after an earlier one.
            foreach (var (field, value) in fields)
            {
                Set(component, field, value);
            }
        }

        public static MeshRenderer Renderer(string name, Transform parent)
        {
            return Obj(name, parent).AddComponent<MeshRenderer>();
        }

        private static GameObject ScenePart(string type)
        {
            // The root is named with the bare enum name, which matches the last part of its
            // registered path.
            var go = Obj(type);
            Collider(go);
            Sprite(type + "Sprite", go.transform);
            go.AddComponent<WorkForFixikScenePart>();
            return go;
        }

        private static GameObject PanelPart(string type)
        {
            var go = Obj(type);
            Collider(go);
            Sprite(type + "Icon", go.transform);
            var check = Sprite(type + "CheckMark", go.transform);
            // Unity accepts only a tag defined in the project's tag list, so "CheckMark" must
            // exist there.
            check.tag = "CheckMark";
            // Alpha 0 makes the check mark fully transparent at first.
            check.color = new Color(1, 1, 1, 0);
            go.AddComponent<WorkForFixikInventoryObject>();
            return go;
        }

        /// <summary>The bubble with a layout of step places for one to four steps.</summary>
        private static GameObject InfoBuble()
        {
            var go = Obj("BrokenItemInfoBuble");
            var layouts = new List<BrokenItemInfoBubleWps>();
            // One layout per step count from 1 to 4, in that order, so layout n sits at list index
            // n - 1.
            for (int count = 1; count <= 4; count++)
            {
                var layout = Obj("Layout" + count, go.transform);
                var wps = new List<Transform>();
                for (int i = 0; i < count; i++)
                {
                    // Places run along y 1.5 from x 1 in steps of 1.2; for three steps that gives
                    // x 1, 2.2 and 3.4.
                    wps.Add(Obj("StepPlace" + count + "_" + i, layout.transform, 1 + 1.2f * i, 1.5f).transform);
                }
                layouts.Add(Add<BrokenItemInfoBubleWps>(layout, ("Wps", wps)));
            }
            var sprite = Obj("BubleSprite", go.transform);
            sprite.AddComponent<MeshRenderer>();
            // The bubble gets its sliced sprite and all four layouts through its serialized
            // fields.
            Add<BrokenItemInfoBuble>(go, ("_bubleSprite", sprite.AddComponent<tk2dSlicedSprite>()), ("_wps", layouts));
            return go;
        }

        private static GameObject DonePopup()
        {
            var go = Obj("PopupWffDone");
            go.AddComponent<BasePopupWindow>();
            var close = Obj("WffDoneCloseButton", go.transform, 0, -1.5f);
            var collider = Collider(close);
            // The close button's collider starts disabled and is handed to the manager as
            // _closeButtonCollider, so the button takes no taps until it is enabled again.
            collider.enabled = false;
            var manager = Add<WFFDonePopupManager>(go, ("_boltCountLabel", Text("WffDoneBolts", go.transform)), ("_closeButtonCollider", collider));
            // The close button is given the popup's manager.
            Add<WFFDonePopupCloseButton>(close, ("_manager", manager));
            return go;
        }
    }
}
