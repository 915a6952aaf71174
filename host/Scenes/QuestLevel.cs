// The parts that every quest level's scene shares, for the GameLevel1/2/3 builders:
//   var level = QuestLevel.Create(GameLevelId.GameLevel1);  // manager, cameras, scroll area, guide, tips, tutor hand,
//                                                           // serialization, inventory, buttons, popups camera, screws
//   var spot = level.Tap("Lamp");                            // scene objects under level.Room on the next free spot
//                                                           // (or at x, y; TapSceneObject, or Scene<T>)
//   var use = level.Use("Socket", x, y, InventoryObjectType.Level1Lamp);
//   var step = level.Quest<PickUpObject>("1.Lamp", spot, ("_inventoryObjectType", ...));  // Index = name, under level.Quests
//   var seq = level.Sequence("Main", step, ...);           // the steps report to it; level.Group(name, onStart, forComplete)
//   QuestLevel.Activate(seq, step);                          // the states that the scene holds active at the start
//   level.GuideSequence(step, ...); level.HelpButtonWaitsFor(step); QuestLevel.Reports(obj, container);
//   QuestLevel.StarSpot(transform) for a guide step with no scene object;
//   level.AddObject<T>("DoorLook", fields) (Id = name); QuestLevel.RegisterPart(type, builder) for a part of its own kind
//   (QuestLevel.PanelPart(type, ...) builds the default one: a PanelPartInstrument at Game/PanelParts/<type>).
// GUI objects lie at z = -1 on the screen's edges (buttons at y = 4.5, the panel at y = -4.5): keep scene objects
// inside |x| < 7.5 and |y| < 4 at z = 0. Popup contents lie at z = PopupZ (a popup's root is moved by its window).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Com;
using Com.Game;
using Com.Popups.Tips;
using Com.Services.Advertisment;
using Com.Services.Advertisment.Additional;
using Com.Services.Statistics.Modules;
using Newtonsoft.Json;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public class QuestLevel
    {
        private const string PartsPath = "Game/PanelParts/";
        private const int Slots = 8;

        /// <summary>The z of a popup's colliders, before the room and the GUI.</summary>
        public const float PopupZ = -5;

        private static readonly Dictionary<InventoryObjectType, Func<GameObject>> PartBuilders = new Dictionary<InventoryObjectType, Func<GameObject>>();

        public BaseQuestManager Manager;
        public Transform Room;
        public Transform Quests;
        public Transform Gui;
        public QuestGuidManager Guide;
        public GameLevelHelpButton HelpButton;
        public InventoryManager Inventory;

        private int _spots;

        /// <summary>The popups and panel parts of all quest levels; GameLevel1Scene.Register calls it.</summary>
        public static void Register()
        {
            foreach (InventoryObjectType type in Enum.GetValues(typeof(InventoryObjectType)))
            {
                var part = type;
                Engine.RegisterPrefab(PartsPath + part, () => PartBuilders.TryGetValue(part, out var builder) ? builder() : PanelPart(part));
            }
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupWin", PopupWin);
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupTips", PopupTips);
        }

        /// <summary>A part prefab of a level's own kind (combined parts, instruments), built when first loaded.</summary>
        public static void RegisterPart(InventoryObjectType type, Func<GameObject> builder)
        {
            PartBuilders[type] = builder;
        }

        public static QuestLevel Create(GameLevelId levelId, float roomLength = 40f)
        {
            var level = new QuestLevel();
            Obj("SerializationController").AddComponent<GameSceneSerializationController>();
            Obj("LevelStatistic").AddComponent<GameLevelStatistic>();
            Obj("ShowAd").AddComponent<GameShowAd>();

            var camera = Camera();
            var worldCamera = camera.gameObject.AddComponent<GameQuestCamera>();
            var tk2dCamera = camera.gameObject.AddComponent<tk2dCamera>();
            var guiCamera = Obj("GuiCamera", null, 0, 0, -10);
            guiCamera.AddComponent<Camera>().orthographicSize = 5.4f;
            var uiCamera = guiCamera.AddComponent<tk2dUICamera>();
            var popupsCamera = Obj("PopupsCamera", null, 0, 0, -10);
            popupsCamera.tag = "GamePopupsCamera";
            popupsCamera.AddComponent<Camera>().orthographicSize = 5.4f;
            popupsCamera.AddComponent<tk2dCamera>();

            var scroll = Obj("RoomScroll");
            level.Room = Obj("Room", scroll.transform).transform;
            var area = Add<RoomScrollableArea>(scroll,
                ("_mainCamera", tk2dCamera),
                ("_scrollableArea", Add<tk2dUIScrollableArea>(scroll, ("_contentLength", roomLength))),
                ("ScrollContainer", level.Room));
            level.Quests = Obj("Quests").transform;
            level.Gui = Obj("Gui", null, 0, 0, -1).transform;
            var gui = level.Gui;

            var guide = Obj("Guide", gui, -8, 0);
            var bubble = Obj("GuideBubble", guide.transform, 8, 3.5f);
            bubble.AddComponent<MeshRenderer>();
            level.Guide = Add<QuestGuidManager>(guide,
                ("_guidTextMesh", Text("GuideText", guide.transform)),
                ("_guidTextMeshBG", bubble.AddComponent<tk2dSlicedSprite>()),
                ("_dedus", Obj("Dedus", guide.transform).transform),
                ("_dedusSprites", new List<tk2dSprite> { Sprite("DedusSprite", guide.transform) }),
                ("_dedusShowEffectWp", guide.transform),
                ("_dedusShowEffectPrefab", Engine.Asset(() => Obj("DedusEffect"))));

            var tips = Add<QuestTipsController>(Obj("TipsController", gui), ("_star", Sprite("HintStar", gui)));
            var hand = Obj("TutorHand", gui);
            var tutor = Add<TutorHandContoller>(hand, ("_handObject", hand.transform), ("_handSprite", Sprite("TutorHandSprite", hand.transform)));

            var repeat = Obj("RepeatRiddleButton", gui, -8.5f, 4.5f);
            Collider(repeat);
            Add<RepeatRiddleButton>(repeat, ("_sprites", new List<tk2dSprite> { Sprite("RepeatRiddleSprite", repeat.transform) }));
            CommonPrefabs.ScrewsCounter(gui, 6, 4.5f);

            var inventory = Obj("Inventory", gui);
            var panel = Obj("InventoryPanel", inventory.transform, 0, -4.5f);
            var slots = new List<InventoryWp>();
            for (int i = 0; i < Slots; i++)
            {
                slots.Add(new InventoryWp(Obj("Slot" + i, panel.transform, -6f + 1.5f * i).transform));
            }
            var parts = Enum.GetValues(typeof(InventoryObjectType)).Cast<InventoryObjectType>()
                .Select(a => new InventoryPanelPartData { InventoryObject = a, PanelPartResourcesPath = PartsPath + a });
            var inventoryPanel = Add<InventoryPanel>(panel,
                ("_inctrumentsWPs", slots),
                ("_sprites", new List<tk2dSprite> { Sprite("PanelBg", panel.transform, 0, -0.5f) }),
                ("_panelPartsConfig", new TextAsset(JsonConvert.SerializeObject(parts))));
            var pomogator = Obj("InventoryButton", inventory.transform, -6f, -4.5f);
            Collider(pomogator);
            pomogator.AddComponent<InventoryOpenButton>();
            Sprite("PomogatorSprite", pomogator.transform);
            level.Inventory = Add<InventoryManager>(inventory,
                ("_panel", inventoryPanel),
                ("_pomogator", pomogator.transform),
                ("_pomogatorAnimator", pomogator.AddComponent<Animator>()),
                ("_pomogatorStep", new Vector3(1.5f, 0, 0)),
                ("_pickUpedObjectsWp", Obj("PickUpedObjects", gui).transform),
                ("_pomogatorWp", pomogator.transform));

            level.Manager = Add<BaseQuestManager>(Obj("QuestManager"),
                ("GameLevelId", levelId),
                ("_gameWorldCamera", worldCamera),
                ("_guiCamera", uiCamera),
                ("_scrollableArea", area),
                ("_questGuidManager", level.Guide),
                ("_tipsController", tips),
                ("_tutorHandController", tutor));

            // After the manager, so that it starts once the manager's Start has loaded the level's save.
            var help = Obj("HelpButton", gui, 8.5f, 4.5f);
            Collider(help);
            level.HelpButton = Add<GameLevelHelpButton>(help, ("_popupId", PopupId.CommonTips),
                ("_sprites", new List<tk2dSprite> { Sprite("HelpSprite", help.transform) }));
            return level;
        }

        #region Scene objects

        /// <summary>A scene object under the room: a collider, a blank sprite and the component T.</summary>
        public T Scene<T>(string name, float x, float y, params (string field, object value)[] fields) where T : AbstractSceneObject
        {
            var go = Obj(name, Room, x, y);
            Collider(go, 0.8f, 0.8f);
            Sprite(name + "Sprite", go.transform);
            var sceneObject = Add<T>(go, fields);
            sceneObject.TutorHandWp = go.transform;
            return sceneObject;
        }

        /// <summary>The next free spot of a 10 x 5 grid in the room's visible part.</summary>
        public Vector2 NextSpot()
        {
            var i = _spots++;
            return new Vector2(-7 + 1.5f * (i % 10), 3 - 1.5f * (i / 10 % 5));
        }

        public TapSceneObject Tap(string name)
        {
            var spot = NextSpot();
            return Tap(name, spot.x, spot.y);
        }

        public UsePanelPartSceneObject Use(string name, InventoryObjectType part, bool isOpenGamePopup = false)
        {
            var spot = NextSpot();
            return Use(name, spot.x, spot.y, part, isOpenGamePopup);
        }

        public TapSceneObject Tap(string name, float x, float y)
        {
            return Scene<TapSceneObject>(name, x, y);
        }

        public UsePanelPartSceneObject Use(string name, float x, float y, InventoryObjectType part, bool isOpenGamePopup = false)
        {
            return Scene<UsePanelPartSceneObject>(name, x, y, ("_panelPartToUse", part), ("IsOpenGamePopup", isOpenGamePopup),
                ("_panelPartWp", Room));
        }

        /// <summary>What a guide step with nothing to tap shows its hint star at: no collider, so no tap reaches it.</summary>
        public static TapSceneObject StarSpot(Transform at)
        {
            var spot = Obj(at.name + "StarSpot", at).AddComponent<TapSceneObject>();
            spot.TutorHandWp = spot.transform;
            return spot;
        }

        /// <summary>An add object (its look is saved by Id = name).</summary>
        public T AddObject<T>(string name, params (string field, object value)[] fields) where T : AbstractAddObject
        {
            var addObject = Add<T>(Obj(name, Room), fields);
            addObject.Id = name;
            return addObject;
        }

        #endregion

        #region Quest objects

        /// <summary>A quest object saved by Index = name, tapped through its scene object.</summary>
        public T Quest<T>(string name, AbstractSceneObject sceneObject, params (string field, object value)[] fields) where T : AbstractQuestObject
        {
            var go = Obj(name, Quests);
            var quest = Add<T>(go, ("_sounds", new List<QuestObjectSound>()), ("_sceneObject", sceneObject));
            quest.Index = name;
            foreach (var (field, value) in fields)
            {
                Set(quest, field, value);
            }
            return quest;
        }

        /// <summary>Steps taken in order; each reports its completion to the sequence.</summary>
        public QuestSequence Sequence(string name, params AbstractQuestObject[] steps)
        {
            var sequence = Quest<QuestSequence>(name, null, ("_questObjectSequence", steps.ToList()));
            Reports(sequence, steps);
            return sequence;
        }

        /// <summary>Parts started together; the group completes when those for complete have.</summary>
        public QuestGroup Group(string name, AbstractQuestObject[] activeOnStart, AbstractQuestObject[] forComplete)
        {
            var group = Quest<QuestGroup>(name, null, ("_objectsToActiveOnStart", activeOnStart.ToList()),
                ("_objectsForComplete", forComplete.ToList()));
            Reports(group, forComplete);
            return group;
        }

        public static void Reports(AbstractQuestObject container, params AbstractQuestObject[] objects)
        {
            foreach (var quest in objects)
            {
                Field<List<AbstractQuestObject>>(quest, "_objectsToReportComplete").Add(container);
            }
        }

        public static void Unlock(BaseCompositeQuestObject composite, params AbstractQuestObject[] objects)
        {
            Field<List<AbstractQuestObject>>(composite, "_unlockOnComplete").AddRange(objects);
        }

        /// <summary>The states that the scene holds active at the start.</summary>
        public static void Activate(params AbstractQuestObject[] objects)
        {
            foreach (var quest in objects)
            {
                Set(quest, "_state", QuestObjectState.Active);
            }
        }

        public void GuideSequence(params AbstractQuestObject[] objects)
        {
            Set(Guide, "_guidSequence", objects.ToList());
        }

        public void HelpButtonWaitsFor(AbstractQuestObject quest)
        {
            Set(HelpButton, "_questObject", quest);
        }

        private static T Field<T>(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return (T)info.GetValue(target);
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        #endregion

        #region Prefabs

        /// <summary>A part in the inventory panel, dragged onto the scene.</summary>
        public static GameObject PanelPart(InventoryObjectType type, int usageCount = 1, int usageCountLigth = 1)
        {
            var go = Obj(type.ToString());
            Collider(go, 0.8f, 0.8f);
            Sprite(type + "Sprite", go.transform);
            Add<PanelPartInstrument>(go, ("_panelPart", type), ("_usageCount", usageCount), ("_usageCountLigth", usageCountLigth));
            return go;
        }

        private static GameObject PopupWin()
        {
            var go = Obj("PopupWin");
            go.AddComponent<BasePopupWindow>();
            var close = Obj("WinClose", go.transform, 0, -2, PopupZ);
            var collider = Collider(close, 2, 1);
            collider.enabled = false;
            var manager = Add<GameWinPopupManager>(go, ("_itemWp", Obj("WinItem", go.transform, 0, 0, PopupZ).transform), ("_closeButtonCollider", collider));
            Add<GameCompletePopupClose>(close, ("_manager", manager));
            return go;
        }

        private static GameObject PopupTips()
        {
            var go = Obj("PopupTips");
            go.AddComponent<BasePopupWindow>();
            Collider(Obj("TipsUse", go.transform, -2, 0, PopupZ)).gameObject.AddComponent<TipsUseButton>();
            Collider(Obj("TipsBuy", go.transform, 2, 0, PopupZ)).gameObject.AddComponent<TipsBuyButton>();
            Collider(Obj("TipsClose", go.transform, 4, 3, PopupZ)).gameObject.AddComponent<CommonPopupCloseButton>();
            Add<TipsCountView>(Obj("TipsCount", go.transform), ("_countTipsTextMesh", Text("TipsCountText", go.transform)));
            var cooldown = Obj("TipsCooldown", go.transform, 0, -2, PopupZ);
            Collider(Obj("TipsWatchAd", cooldown.transform, 2, 0)).gameObject.AddComponent<AdvertismentCooldownTipButton>();
            Add<TipsManager>(go,
                ("_coolDownTextMesh", Text("TipsCooldownText", cooldown.transform)),
                ("_progressBar", cooldown.AddComponent<tk2dUIProgressBar>()),
                ("_onCoolDownShowedObjects", new List<GameObject> { cooldown }));
            return go;
        }

        #endregion
    }
}
