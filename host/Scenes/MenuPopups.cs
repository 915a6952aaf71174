// Prefab builders of the common menu popups (settings, authors, other apps) and the labelled button they share with the main menu.
using Com;
using Com.Localization;
using Com.Services.Feedback;
using Com.Services.Statistics.Modules.Buttons;
using Com.Services.Voting;
using Com.Sounds.New;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class MenuPopups
    {
        public static void Register()
        {
            // Register only hands the three builders to Engine.RegisterPrefab; each popup's
            // content is made inside its lambda.
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupSettings", () =>
            {
                var popup = Popup("PopupSettings", "Settings", "CommonPopups.Settings.Title");
                // The Sound switch sits at x = -2 and the Music switch at x = 2. Their label keys
                // are built from the group name as CommonPopups.Settings.Sound and
                // CommonPopups.Settings.Music.
                SoundSwitch(popup, "Sound", SoundGroup.sound, -2);
                SoundSwitch(popup, "Music", SoundGroup.music, 2);
                var feedback = Button<FeedbackButton>("FeedbackButton", popup, -2, -2.5f, "CommonPopups.Settings.Feedback");
                // The feedback object also gets a SendStatisticButton with category Settings and
                // action Feedback.
                Add<SendStatisticButton>(feedback.gameObject, ("CategoryName", "Settings"), ("EventAction", "Feedback"));
                Button<VotingButton>("VotingButton", popup, 2, -2.5f, "CommonPopups.Settings.Voting");
                return popup.gameObject;
            });
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupAuthors", () =>
            {
                var popup = Popup("PopupAuthors", "Authors", "CommonPopups.Authors.Title");
                Add<LocalizationLabel>(Text("AuthorsText", popup).gameObject, ("_localizationKey", "CommonPopups.Authors.Text"));
                Button<OpenURLButton>("AuthorsSiteButton", popup, 0, -2.5f, "CommonPopups.Authors.Site", ("_url", "https://studio.example/"));
                return popup.gameObject;
            });
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupAnotherApps", () =>
            {
                var popup = Popup("PopupAnotherApps", "AnotherApps", "CommonPopups.AnotherApps.Title");
                Button<OpenURLButton>("AnotherAppsStoreButton", popup, 0, -2.5f, "CommonPopups.AnotherApps.Store", ("_url", "https://studio.example/apps"));
                return popup.gameObject;
            });
        }

        /// <summary>A button with a collider and its localized label.</summary>
        public static T Button<T>(string name, Transform parent, float x, float y, string key, params (string field, object value)[] fields) where T : Component
        {
            var go = Obj(name, parent, x, y);
            // Every labelled button gets the same 3 by 1 collider, whatever its text.
            Collider(go, 3, 1);
            // The label child is named <name>Label and reads the given localization key.
            Add<LocalizationLabel>(Text(name + "Label", go.transform).gameObject, ("_localizationKey", key));
            // T is added last with the given field values, and the component itself is returned.
            // This lets callers such as the settings popup add more components to its gameObject.
            return Add<T>(go, fields);
        }

        private static Transform Popup(string name, string prefix, string titleKey)
        {
            var popup = Obj(name);
            // The window's positions all lie at z = -1: it starts at x = 30, shows at 0 and hides
            // at -30.
            Add<BasePopupWindow>(popup, ("_startPos", new Vector3(30, 0, -1)), ("_showPos", new Vector3(0, 0, -1)), ("_hidePos", new Vector3(-30, 0, -1)));
            Add<LocalizationLabel>(Text(prefix + "Title", popup.transform).gameObject, ("_localizationKey", titleKey));
            // Each popup's close button sits at (7, 4), and its name and title both take the
            // popup's prefix.
            Button<CommonPopupCloseButton>(prefix + "CloseButton", popup.transform, 7, 4, "CommonPopups.Close");
            return popup.transform;
        }

        /// <summary>The group's switch; its mark (shown while the group is on) reads "On".</summary>
        private static void SoundSwitch(Transform popup, string group, SoundGroup soundGroup, float x)
        {
            // The mark is made first so that it can be handed to the switch as _activeSprite.
            var mark = Text(group + "On", popup);
            Add<LocalizationLabel>(mark.gameObject, ("_localizationKey", "CommonPopups.Settings.On"));
            Button<SwitchSoundGroupButton>(group + "Switch", popup, x, 0, "CommonPopups.Settings." + group,
                ("_group", soundGroup), ("_activeSprite", mark.gameObject));
            // The mark is then moved to (x, -1, 0), directly below its switch. For example, the
            // Sound switch sits at (-2, 0) and its mark at (-2, -1).
            mark.transform.localPosition = new Vector3(x, -1, 0);
        }
    }
}
