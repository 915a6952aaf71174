// Builder of the DeviceScene scene: the device's root, reactor, bought parts and achievement parts
// with their connections, the buy panel, the screws counter and the way back to the level choice.
using System;
using System.Collections.Generic;
using Com;
using Com.Device;
using Com.Scenes;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class DeviceSceneScene
    {
        public static void Register()
        {
            Engine.RegisterScene("DeviceScene", Create);
            AchievementPopups.Register();
        }

        private static void Create()
        {
            Camera();
            StorePopups.Banners(Com.Services.Advertisment.AdType.Banner_bottom);
            var device = Obj("Device");

            var root = Part<RootDevicePart>("Root", device.transform, -8, 0);
            var reactor = Part<ReactorDevicePart>("Reactor", device.transform, -5, 3);
            var parts = new List<DevicePart>();
            for (int id = 1; id <= 5; id++)
            {
                var part = Part<DevicePart>("Part" + id, device.transform, id * 3 - 8, 0);
                part.PartData = new DevicePartData(id);
                parts.Add(part);
            }
            var achievements = new List<AbstractDevicePart>();
            var ids = (AchievementId[])Enum.GetValues(typeof(AchievementId));
            for (int i = 0; i < ids.Length; i++)
            {
                achievements.Add(AchievementPart(ids[i], device.transform, i * 2 - 8, -3.5f));
            }
            Link(root, parts[0]);
            Link(parts[0], reactor, parts[1]);
            for (int i = 1; i < parts.Count - 1; i++)
            {
                Link(parts[i], parts[i + 1]);
            }
            Link(reactor, achievements.ToArray());

            var buy = Obj("DevicePartBuy");
            var panel = Obj("BuyPanel", buy.transform, 0, 0, -1);
            Add<DevicePartBuyManager>(buy, ("_panel", panel), ("_priceLabel", Text("BuyPrice", panel.transform)));
            var buyButton = Obj("BuyButton", panel.transform, -1, -1.5f);
            Collider(buyButton, 1.5f, 1);
            OnTap(buyButton, buy, "Buy");
            var closeButton = Obj("BuyClose", panel.transform, 1, -1.5f);
            Collider(closeButton, 1.5f, 1);
            OnTap(closeButton, buy, "Hide");

            CommonPrefabs.ScrewsCounter(null, 7, 4.5f);
            var back = Obj("BackButton", null, -8.5f, 4.5f);
            Collider(back);
            Add<LevelChangerButton>(back, ("_levelId", LevelId.MenuChooseLevel));
        }

        /// <summary>A part with its background (tagged DeviceItemBG, always seen), its art and its animation.</summary>
        private static T Part<T>(string name, Transform parent, float x, float y) where T : AbstractDevicePart
        {
            var go = Obj(name, parent, x, y);
            Collider(go, 1.5f, 1.5f);
            Sprite(name + "Bg", go.transform).tag = "DeviceItemBG";
            Sprite(name + "Art", go.transform);
            var anim = Obj(name + "Anim", go.transform);
            Add<BaseDeviceItemAnim>(anim, ("_animator", anim.AddComponent<Animator>()));
            return go.AddComponent<T>();
        }

        private static AchievementDevicePart AchievementPart(AchievementId id, Transform parent, float x, float y)
        {
            var go = Obj("Achievement" + id, parent, x, y);
            Collider(go, 1.5f, 1.5f);
            var bg = Sprite("Achievement" + id + "Bg", go.transform);
            bg.spriteId = 1;
            var toReceive = Obj("Achievement" + id + "Ready", go.transform);
            return Add<AchievementDevicePart>(go,
                ("_achievement", id),
                ("_achievementSpriteBg", bg),
                ("_achievementSpritePreview", Sprite("Achievement" + id + "Preview", go.transform)),
                ("_achieveToReceive", toReceive),
                ("_acieveRays", Obj("Achievement" + id + "Rays", toReceive.transform)),
                ("_stars", new List<GameObject> { Obj("Achievement" + id + "Star", toReceive.transform) }));
        }

        private static void Link(AbstractDevicePart part, params AbstractDevicePart[] linked)
        {
            Set(part, "_linkedParts", new List<AbstractDevicePart>(linked));
        }
    }
}
