// Prefab builders of the achievement info popup (GUI/_CommonPopups/PopupAchievementInfo) and of
// the achievement previews it loads (GUI/Achievements/<AchievementId>).
using System;
using Com;
using Com.Achivements;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class AchievementPopups
    {
        public static void Register()
        {
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupAchievementInfo", InfoPopup);
            foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
            {
                var name = "AchievementPreview" + id;
                Engine.RegisterPrefab("GUI/Achievements/" + id, () => Sprite(name, null).gameObject);
            }
        }

        private static GameObject InfoPopup()
        {
            var go = Obj("PopupAchievementInfo");
            go.AddComponent<BasePopupWindow>();
            var bg = Obj("AchievementPopupBg", go.transform, 0, 0, -1);
            Collider(bg, 12, 8);
            var close = Obj("AchievementClose", go.transform, 5, 3, -2);
            Collider(close);
            close.AddComponent<CommonPopupCloseButton>();

            var collect = Obj("AchievementCollect", go.transform, 0, -2.5f, -2);
            var button = Add<AchievementInfoCollectButton>(collect,
                ("_label", Text("AchievementCollectLabel", collect.transform)),
                ("_collectButton", Sprite("AchievementCollectSprite", collect.transform)),
                ("_collectButtonCollider", Collider(collect, 3, 1)));
            var manager = Add<AchievementInfoPopupManager>(go,
                ("_achievementPreviewWp", Obj("AchievementPreviewWp", go.transform, -3, 0, -2).transform),
                ("_achievementTitleLabel", Text("AchievementTitle", go.transform)),
                ("_achievementDescriptoionLabel", Text("AchievementDescription", go.transform)),
                ("_achievementRewardLabel", Text("AchievementReward", go.transform)),
                ("_collectButton", button));
            Set(button, "_popupManager", manager);
            return go;
        }
    }
}
