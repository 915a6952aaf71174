// Builder of the GameLevel1 scene: the quest level (QuestLevel) with its chain of steps in order,
// lights, screwdriver, phone, drawers and door, ending with the aqualung; its popups and win object.
using System.Collections.Generic;
using Com;
using Com.Game;
using Com.Game.Level1;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class GameLevel1Scene
    {
        private const string Popups = "Game/GameLevel1/_GamePopups/";

        public static void Register()
        {
            QuestLevel.Register();
            Engine.RegisterScene("GameLevel1", Create);
            QuestLevel.RegisterPart(InventoryObjectType.Level1MobilePhone, () =>
            {
                var go = QuestLevel.PanelPart(InventoryObjectType.Level1MobilePhone);
                Add<UsePanelPartPanelObject>(go, ("_panelPartToUse", InventoryObjectType.Level1PhonePSU), ("_panelPartToAdd", InventoryObjectType.Level1PhoneAndPSU));
                return go;
            });
            QuestLevel.RegisterPart(InventoryObjectType.Level1InsulatingTape, () => QuestLevel.PanelPart(InventoryObjectType.Level1InsulatingTape, 2, 2));
            QuestLevel.RegisterPart(InventoryObjectType.Level1PhoneNumber, () => QuestLevel.PanelPart(InventoryObjectType.Level1PhoneNumber, 2, 2));
            Engine.RegisterPrefab("Game/GameLevel1/winObj", () => Sprite("Level1WinItem", null).gameObject);
            Engine.RegisterPrefab(Popups + "LightbulbToLamp", LampPopup);
            Engine.RegisterPrefab(Popups + "CommodeDrawer", DrawerPopup);
            Engine.RegisterPrefab(Popups + "MobilePhoneState1", () =>
            {
                var go = Popup("PopupPhone1", PopupId.None);
                Add<AnimatorPhone1>(go, ("_battary", Sprite("Phone1Battery", go.transform)), ("_battaryFragnent", Sprite("Phone1BatteryBit", go.transform)));
                return go;
            });
            Engine.RegisterPrefab(Popups + "MobilePhoneState2", () => Popup("PopupPhone2", PopupId.None).AddComponent<AnimatorPhone2>().gameObject);
            Engine.RegisterPrefab(Popups + "MobilePhoneState3", () => Popup("PopupPhone3", PopupId.GameLevel1MobilePhoneState3, "Phone3Close"));
        }

        private static (string, object)[] Riddle(string key)
        {
            return new (string, object)[] { ("_riddleKey", "GameLevel1." + key), ("_tipKey", "GameLevel1." + key + ".Tip") };
        }

        private static void Create()
        {
            var level = QuestLevel.Create(GameLevelId.GameLevel1);
            var room = level.Room;

            // Looks that the steps and add objects switch.
            var lampOn = Sprite("LampOn", room).GetComponent<Renderer>();
            var lampOff = Sprite("LampOff", room).GetComponent<Renderer>();
            var shadow = Sprite("Shadow", room);
            var flashlightSprites = new List<tk2dSprite> { Sprite("FlashlightGlow", room) };
            var flashlightRay = Obj("FlashlightRay", room);
            var flashlightMask = Obj("FlashlightMask", room);
            var flashlightLight = Obj("FlashlightLight", room);
            var lampCircuit = Sprite("LampCircuit", room);
            var lamp = Sprite("CeilingLamp", room);
            var smoke = Obj("Smoke", room);
            var routerSparks = Obj("RouterSparks", room);
            var doorLeaf = Obj("DoorLeaf", room);
            var doorLocker = Obj("DoorLocker", room).AddComponent<Animator>();
            var lockerKeys = new List<tk2dSprite> { Sprite("LockerKey", room) };
            var schemeSprites = new List<tk2dSprite> { Sprite("SchemeSheet", room) };
            var phoneSprites = new List<tk2dSprite> { Sprite("PhoneScreen", room) };
            foreach (var go in new[] { flashlightRay, flashlightMask, flashlightLight, smoke, routerSparks })
            {
                go.SetActive(false);
            }

            var shadowLook = level.AddObject<GameLevel1AddObjectShadow>("ShadowLook", ("_flashligth", flashlightSprites), ("_shadow", shadow),
                ("_maskRay", flashlightMask), ("_flashligthRay", flashlightRay), ("_lampOn", lampOn), ("_lampOff", lampOff));
            var doorLook = level.AddObject<GameLevel1AddObjectDoor>("DoorLook", ("_door", doorLeaf.transform), ("_locker", doorLocker), ("_lockerKeySprites", lockerKeys));
            var schemeLook = level.AddObject<GameLevel1AddObjectScheme>("SchemeLook", ("_sprites", schemeSprites));
            var phoneLook = level.AddObject<GameLevel1AddObjectMobilePhone>("PhoneLook", ("_sprites", phoneSprites));
            (string, object)[] light = { ("_shadowObject", shadowLook), ("_shadow", shadow), ("_lampOn", lampOn), ("_lampOff", lampOff),
                ("_flashlightMask", flashlightMask), ("_flashlightLight", flashlightLight) };

            // 1. Lights: the lamp goes out, the switch is broken, a new bulb is screwed in (mini-game), lights on.
            var flashlight = level.Tap("Flashlight");
            var theSwitch = level.Tap("Switch");
            var q101 = level.Quest<QuestObjectFlashligth>("101.Flashligth", flashlight, Join(Riddle("Flashlight"), ("_isTutorObject", true), ("_shadowObject", shadowLook),
                ("_shadow", shadow), ("_flashlightRay", flashlightRay), ("_lampOn", lampOn), ("_lampOff", lampOff), ("_flashlight", flashlightSprites)));
            var q102 = level.Quest<QuestObjectTapSwitcher>("102.TapSwitcher", theSwitch);
            var q103 = level.Quest<QuestObjectSwitherBroken>("103.SwitherBroken", level.Tap("SwitchBox"));
            var q104 = level.Quest<QuestObjectLamp>("104.Lamp", level.Tap("NewBulb"), Join(Riddle("Lamp"),
                ("_inventoryObjectType", InventoryObjectType.Level1Lamp), ("_lampCircuit", lampCircuit)));
            var q105 = level.Quest<QuestObjectPomogator>("105.Pomogator", QuestLevel.StarSpot(level.Inventory.transform.Find("InventoryButton")), Join(Riddle("Pomogator"), ("_lampCircuit", lampCircuit)));
            var lampSocket = level.Use("LampSocket", InventoryObjectType.Level1Lamp, true);
            var q107 = level.Quest<QuestObjectLightbulbToLamp>("107.LightbulbToLamp", QuestLevel.StarSpot(lampSocket.transform), Join(Riddle("LightbulbToLamp"), ("_lampCircuit", lampCircuit), ("_lamp", lamp)));
            var q106 = level.Quest<GamePopupQuestObject>("106.LampMiniGame", lampSocket,
                ("_popupId", PopupId.GameLevel1MiniGameLamp), ("_drawer", new List<AbstractQuestObject> { q107 }));
            var q108 = level.Quest<QuestObjectSwither>("108.Swither", theSwitch, light);
            var q109 = level.Quest<QuestObjectFlashligthOff>("109.FlashligthOff", flashlight, Join(Riddle("FlashlightOff"), light));
            var lights = level.Sequence("1.Lights", q101, q102, q103, q104, q105, level.Group("106.LampGroup", new AbstractQuestObject[] { q106, q107 }, new AbstractQuestObject[] { q107 }), q108, q109);

            // 2. The smoking socket is mended with the screwdriver.
            var q201 = level.Quest<QuestObjectFindScrewdriver>("201.FindScrewdriver", level.Tap("Screwdriver"), Join(Riddle("FindScrewdriver"),
                ("_inventoryObjectType", InventoryObjectType.Level1Screwdriver), ("_smoke", smoke)));
            var q202 = level.Quest<QuestObjectUseScrewdriver>("202.UseScrewdriver", level.Use("SmokingSocket", InventoryObjectType.Level1Screwdriver), Join(Riddle("UseScrewdriver"),
                ("_smoke", smoke), ("_obj", q201), ("_lampGlowing", Sprite("LampGlowing", room))));
            var screwdriver = level.Sequence("2.Screwdriver", q201, q202);

            // 3. The phone under the hat is charged, the router mended, and the phone calls out.
            var chargingPhone = level.Tap("ChargingPhone");
            var q301 = level.Quest<QuestObjectHat>("301.Hat", level.Tap("Hat"), Join(Riddle("Hat"), ("_inventoryObjectType", InventoryObjectType.Level1MobilePhone), ("_hat", Obj("HatLook", room))));
            var q302 = level.Quest<QuestObjectPhoneTap>("302.PhoneTap", level.Tap("PhoneShelf"));
            var q303 = level.Quest<PickUpObject>("303.FindPSU", level.Tap("Charger"), ("_inventoryObjectType", InventoryObjectType.Level1PhonePSU));
            var q304 = level.Quest<PickUpObject>("304.FindTape", level.Tap("Tape"), ("_inventoryObjectType", InventoryObjectType.Level1InsulatingTape));
            var q305 = level.Quest<QuestObjectPhonePlugBroken>("305.PhonePlugBroken", level.Use("BrokenPlug", InventoryObjectType.Level1InsulatingTape), ("_repairedPlugSprite", Sprite("RepairedPlug", room)));
            var q306 = level.Quest<PickUpObject>("306.FindWire", level.Tap("WireCoil"), ("_inventoryObjectType", InventoryObjectType.Level1PhoneWire));
            var q307 = level.Quest<QuestObjectPhoneFindWire>("307.PhoneFindWire", level.Use("WallSocket", InventoryObjectType.Level1PhoneWire), ("_sprites", new List<tk2dSprite> { Sprite("WallWire", room) }));
            var q308 = level.Quest<CombinePanelPartsQuestObject>("308.CombinePhone", null, ("_inventoryObjectType", InventoryObjectType.Level1PhoneAndPSU));
            var q310 = level.Quest<QuestObjectMobilePhoneState>("310.MobilePhoneState", chargingPhone);
            var q309 = level.Quest<QuestObjectPhoneCharging>("309.PhoneCharging", level.Use("ChargerSocket", InventoryObjectType.Level1PhoneAndPSU), Join(Riddle("PhoneCharging"),
                ("_sprites", new List<tk2dSprite> { Sprite("PhoneCharge", room) }), ("_phoneButton", q310), ("_mobilePhoneAddObject", phoneLook)));
            Set(phoneLook, "_phoneState", q310);
            var q312 = level.Quest<QuestObjectRouter>("312.Router", level.Use("Router", InventoryObjectType.Level1InsulatingTape), ("_brokenGO", Obj("RouterBroken", room)));
            var q313 = level.Quest<PickUpObject>("313.FindHandle", level.Tap("Handle"), ("_inventoryObjectType", InventoryObjectType.Level1Handle));
            var q314 = level.Quest<QuestObjectDrawer1Handle>("314.Drawer1Handle", level.Use("Drawer1", InventoryObjectType.Level1Handle), ("_spritesToShow", new List<tk2dSprite> { Sprite("Drawer1HandleLook", room) }));
            var q316 = level.Quest<GameLevel1AntennPickUp>("316.AntennPickUp", level.Tap("Antenn"), ("_inventoryObjectType", InventoryObjectType.Level1RouterAntenn));
            var q315 = level.Quest<ContainerAnimObject>("315.Drawer1Box", level.Tap("Drawer1Front"), ("_animator", Obj("Drawer1Anim", room).AddComponent<Animator>()),
                ("_questObjects", new List<AbstractQuestObject> { q316 }));
            Set(q316, "_drawer", new List<AbstractQuestObject> { q315 });
            var q317 = level.Quest<QuestObjectPlacedAntenn>("317.PlacedAntenn", level.Use("RouterTop", InventoryObjectType.Level1RouterAntenn), Join(Riddle("PlacedAntenn"),
                ("_antenn", Sprite("RouterAntennLook", room)), ("_sparks", routerSparks)));
            var q311 = level.Quest<QuestObjectOpenPhone>("311.OpenPhone1", chargingPhone, ("_phoneButton", q310), ("_mobilePhoneAddObject", phoneLook),
                ("_routerAntenQO", q316), ("_routerSparks", routerSparks));
            var q318 = level.Quest<QuestObjectAfterRepaierRouter>("318.AfterRepaierRouter", null, ("_antenn", q317));
            var q355 = level.Quest<QuestObjectOpenPhone>("355.OpenPhone2", chargingPhone, ("_phoneButton", q310), ("_mobilePhoneAddObject", phoneLook),
                ("_routerAntenQO", q316), ("_routerSparks", routerSparks), ("_isSecond", true));
            var q320 = level.Quest<QuestObjectFindPhoneNumber>("320.FindPhoneNumber", level.Tap("Notebook"), ("_inventoryObjectType", InventoryObjectType.Level1PhoneNumber),
                ("_sprite", Sprite("PhoneNumberLook", room).GetComponent<Renderer>()));
            var phoneDial = level.Use("PhoneDial", InventoryObjectType.Level1PhoneNumber);
            var q321 = level.Quest<QuestObjectTryPhoneCall>("321.TryPhoneCall", phoneDial);
            var q322 = level.Quest<QuestObjectPhoneCall>("322.PhoneCall", phoneDial, Riddle("PhoneCall"));
            var q323 = level.Quest<QuestObjectShowCallToPhone>("323.ShowCallToPhone", null, ("_helpButton", level.HelpButton));
            var phone = level.Sequence("3.Phone", q301, q302, level.Group("303.ChargerGroup", new AbstractQuestObject[] { q303, q304 }, new AbstractQuestObject[] { q303, q304 }),
                q305, q306, q307, q308, level.Group("309.ChargeGroup", new AbstractQuestObject[] { q309, q310 }, new AbstractQuestObject[] { q309 }), q311, q312, q313, q314,
                level.Group("315.DrawerGroup", new AbstractQuestObject[] { q315, q316 }, new AbstractQuestObject[] { q316 }), q317, q318, q355, q320, q321, q322, q323);

            // 4. The code lock, the key and the scheme open the door to the aqualung.
            var door = level.Tap("Door");
            var codeLock = level.Tap("CodeLock");
            codeLock.gameObject.AddComponent<ActivateDrawerPopup>();
            var q400 = level.Quest<PickUpObject>("400.FindCode", level.Tap("CodeNote"), ("_inventoryObjectType", InventoryObjectType.Level1CommodeDrawlerCode));
            var q401 = level.Quest<QuestObjectOpenDrawer2>("401.OpenDrawer2", null, ("_button", codeLock.gameObject));
            var q402 = level.Quest<GamePopupQuestObject>("402.CodeLockPopup", codeLock, Join(Riddle("CodeLock"), ("_popupId", PopupId.GameLevel1OpenCommodeDrawer),
                ("_drawer", new List<AbstractQuestObject> { q401 })));
            Set(q401, "_popupShower", q402);
            var q403 = level.Quest<PickUpObject>("403.FindKey", level.Tap("Key"), ("_inventoryObjectType", InventoryObjectType.Level1CommodeDrawerKey));
            var q404 = level.Quest<PickUpObject>("404.FindHook", level.Tap("Hook"), ("_inventoryObjectType", InventoryObjectType.Level1Hook));
            var q406 = level.Quest<ContainerAnimObject>("406.Commode", level.Tap("CommodeBox"), ("_animator", Obj("CommodeAnim", room).AddComponent<Animator>()));
            var q405 = level.Quest<GameLevel1KeyPlaced>("405.KeyPlaced", level.Use("CommodeLock", InventoryObjectType.Level1CommodeDrawerKey), ("_drawer", new List<AbstractQuestObject> { q406 }));
            var q407 = level.Quest<QuestObjectScheme>("407.Scheme", level.Use("CommodeInside", InventoryObjectType.Level1Hook), ("_spritesToShow", schemeSprites),
                ("_schemeAddObject", schemeLook), ("_drawer", q406));
            var q408 = level.Quest<QuestObjectDoorNotOpened>("408.DoorNotOpened", door, ("_door", doorLeaf));
            var q409 = level.Quest<QuestObjectUseScheme>("409.UseScheme", level.Tap("DoorLock"), Join(Riddle("UseScheme"), ("_doorLocker", doorLocker), ("_lockerKeySprites", lockerKeys),
                ("_door", doorLeaf), ("_spritesToHide", schemeSprites), ("_doorsAnim", q408), ("_doorAddObject", doorLook), ("_schemeAddObject", schemeLook)));
            var q410 = level.Quest<PickUpObject>("410.FindWeight", level.Tap("Weight"), ("_inventoryObjectType", InventoryObjectType.Level1Weight));
            var q411 = level.Quest<PickUpObject>("411.FindBattery", level.Tap("Casket"), ("_inventoryObjectType", InventoryObjectType.Level1CasketBattery));
            var q412 = level.Quest<QuestObjectScales>("412.Scales", level.Use("Scales", InventoryObjectType.Level1Weight), ("_scalesState1GO", Obj("ScalesUp", room)),
                ("_scalesState2GO", Obj("ScalesDown", room)), ("_phoneTube", Obj("PhoneTube", room).transform));
            var q413 = level.Quest<QuestObjectPlacedBattery>("413.PlacedBattery", level.Use("Statuette", InventoryObjectType.Level1CasketBattery), Join(Riddle("PlacedBattery"),
                ("_leftCover", Obj("CoverLeft", room)), ("_rigthCover", Obj("CoverRight", room)), ("_statuette", Obj("StatuetteLook", room)), ("_battery", Sprite("BatteryLook", room))));
            var q414 = level.Quest<QuestObjectDoor>("414.Door", door);
            var q415 = level.Quest<QuestObjectOpenDoor>("415.OpenDoor", door, ("_door", doorLeaf), ("_doorAddObject", doorLook));
            var q416 = level.Quest<QuestObjectAqualung>("416.Aqualung", level.Tap("Aqualung"), Join(Riddle("Aqualung"), ("_inventoryObjectType", InventoryObjectType.Level1Aqualung)));
            var doorSteps = level.Sequence("4.Door", q400, level.Group("401.Drawer2Group", new AbstractQuestObject[] { q401, q402 }, new AbstractQuestObject[] { q401 }),
                level.Group("403.Drawer2Items", new AbstractQuestObject[] { q403, q404 }, new AbstractQuestObject[] { q403, q404 }),
                level.Group("405.CommodeGroup", new AbstractQuestObject[] { q405, q406 }, new AbstractQuestObject[] { q405 }), q407,
                level.Group("408.DoorGroup", new AbstractQuestObject[] { q408, q409 }, new AbstractQuestObject[] { q409 }),
                level.Group("410.StatuetteGroup", new AbstractQuestObject[] { q410, q411 }, new AbstractQuestObject[] { q410, q411 }), q412, q413, q414, q415, q416);

            var main = level.Sequence("Level1", lights, screwdriver, phone, doorSteps);
            QuestLevel.Activate(main, lights, q101);
            level.GuideSequence(q101, q104, q105, q107, q109, q201, q202, q301, q309, q317, q322, q402, q409, q413, q416);
            level.HelpButtonWaitsFor(q323);
        }

        private static (string, object)[] Join((string, object)[] first, params (string, object)[] rest)
        {
            var all = new List<(string, object)>(first);
            all.AddRange(rest);
            return all.ToArray();
        }

        #region Popups

        /// <summary>A game popup with its close button, which closes it under the given id.</summary>
        private static GameObject Popup(string name, PopupId closeId, string closeName = null)
        {
            var go = Obj(name);
            go.AddComponent<BasePopupWindow>();
            if (closeName != null)
            {
                var close = Obj(closeName, go.transform, 8, 4, QuestLevel.PopupZ);
                Collider(close);
                Add<GamePopupCloseButton>(close, ("_id", closeId));
            }
            return go;
        }

        private static GameObject LampPopup()
        {
            var go = Popup("PopupLamp", PopupId.None, "LampPopupClose");
            var bulb = Obj("LampBulb", go.transform, 0, 0, QuestLevel.PopupZ);
            bulb.tag = "GameLevel1MiniGameLamp";
            Collider(bulb, 18, 2);
            Add<GameLevel1LampController>(go, ("_lamp", bulb.transform), ("_tutorHand", Sprite("LampTutorHand", go.transform)),
                ("_tutorArrow", Sprite("LampTutorArrow", go.transform)), ("_handStartWp", Obj("LampHandStart", go.transform, -3).transform),
                ("_handEndWp", Obj("LampHandEnd", go.transform, 3).transform));
            return go;
        }

        private static GameObject DrawerPopup()
        {
            var go = Popup("PopupCommodeDrawer", PopupId.None, "DrawerPopupClose");
            var drums = new List<GameLevel1LockerDrumScroll>();
            for (int i = 0; i < 3; i++)
            {
                var drum = Obj("Drum" + i, go.transform, -3 + 3 * i, 0, QuestLevel.PopupZ);
                Collider(drum, 1, 3);
                var container = Obj("Drum" + i + "Digits", drum.transform);
                var elems = new List<GameLevel1LockerDrumElement>();
                for (int digit = 0; digit < 4; digit++)
                {
                    var elem = Obj("Drum" + i + "Digit" + digit, container.transform);
                    elems.Add(Add<GameLevel1LockerDrumElement>(elem, ("_label", Text("Drum" + i + "Label" + digit, elem.transform, digit.ToString()))));
                }
                drums.Add(Add<GameLevel1LockerDrumScroll>(drum, ("_scrollContainer", container.transform), ("_elems", elems)));
            }
            Add<GameLevel1LockerController>(go, ("_drums", drums), ("_codeToOpen", "321"));
            return go;
        }

        #endregion
    }
}
