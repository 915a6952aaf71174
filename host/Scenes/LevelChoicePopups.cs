// Prefab builders of the level choice's popups: the difficulty popup (choice, confirm and the
// adults' sum question) and the watch-ad popup.
using System.Collections.Generic;
using Com;
using Com.Game.Serialization;
using Com.Popups.WatchAD;
using Com.Services.Advertisment;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class LevelChoicePopups
    {
        public static void Register()
        {
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupChooseDifficulty", ChooseDifficulty);
            Engine.RegisterPrefab("GUI/_CommonPopups/PopupShowAds", ShowAds);
        }

        /// <summary>
        /// The popup has three blocks, and only the choice block starts active. The manager
        /// receives them as _blocks in the order choice, confirm, question.
        /// </summary>
        private static GameObject ChooseDifficulty()
        {
            var go = Obj("PopupChooseDifficulty");
            go.AddComponent<BasePopupWindow>();
            // The manager is made before the buttons because each button below takes it as its
            // _manager.
            var manager = go.AddComponent<ChooseDifficultyPopupManager>();
            // The close button is built through the GameObject overload of Button, so it goes into
            // no block's BlockElements list.
            Button(go, "DifficultyClose", 6, 3).AddComponent<CommonPopupCloseButton>();

            var choice = Block(go, "DifficultyChoice", true);
            DifficultyButton(choice, "DifficultyLight", -2, GameLevelsDifficulty.ligth, manager);
            DifficultyButton(choice, "DifficultyNormal", 2, GameLevelsDifficulty.normal, manager);

            var confirm = Block(go, "DifficultyConfirm", false);
            Add<ChooseDifficultyPopupDialogYes>(Button(confirm, "DifficultyYes", -2, 0), ("_manager", manager));
            Add<ChooseDifficultyPopupDialogNo>(Button(confirm, "DifficultyNo", 2, 0), ("_manager", manager));

            var question = Block(go, "DifficultyAgeControl", false);
            var answers = new List<ChooseDifficultyAgeControlButton>();
            // Three answer buttons are placed at x = (i - 1) * 3: i = 0, 1, 2 gives x = -3, 0, 3,
            // all at y = -1. Each answer's label is named AnswerLabel<i>, and its button sits at
            // index i of _ageContolsButtons.
            for (int i = 0; i < 3; i++)
            {
                var answer = Button(question, "Answer" + i, (i - 1) * 3, -1);
                answers.Add(Add<ChooseDifficultyAgeControlButton>(answer, ("_manager", manager), ("Label", Text("AnswerLabel" + i, answer.transform))));
            }
            // The question label is a child of the question block's object, so it is active only
            // while that block is.
            Set(manager, "_questionLabel", Text("AgeQuestion", question.Block.transform));
            Set(manager, "_blocks", new List<ChooseDifficultyPopupBlock> { choice, confirm, question });
            Set(manager, "_ageContolsButtons", answers);
            return go;
        }

        private static GameObject ShowAds()
        {
            var go = Obj("PopupShowAds");
            go.AddComponent<BasePopupWindow>();
            Add<WatchADpopup>(go, ("_adType", AdType.Rewarded));
            // The taps on both buttons go to the methods ShowAd and BuyFullVersion through the
            // popup root go, not through the buttons themselves.
            OnTap(Button(go, "WatchAdButton", -2, 0), go, "ShowAd");
            OnTap(Button(go, "BuyFullVersionButton", 2, 0), go, "BuyFullVersion");
            return go;
        }

        /// <summary>
        /// The block's object lies at z = -2 under the popup, and its active state is set before it
        /// is wrapped. Its BlockElements list is then filled by the block overload of Button.
        /// </summary>
        private static ChooseDifficultyPopupBlock Block(GameObject popup, string name, bool active)
        {
            var block = Obj(name, popup.transform, 0, 0, -2);
            block.SetActive(active);
            return new ChooseDifficultyPopupBlock { Block = block };
        }

        private static void DifficultyButton(ChooseDifficultyPopupBlock block, string name, float x, GameLevelsDifficulty difficulty, ChooseDifficultyPopupManager manager)
        {
            Add<ChooseDifficultyPopupButton>(Button(block, name, x, 0), ("_difficulty", difficulty), ("_manager", manager));
        }

        /// <summary>
        /// Only buttons made through this overload are added to the block's BlockElements. The
        /// object itself comes from the GameObject overload below.
        /// </summary>
        private static GameObject Button(ChooseDifficultyPopupBlock block, string name, float x, float y)
        {
            var go = Button(block.Block, name, x, y);
            block.BlockElements.Add(go);
            return go;
        }

        /// <summary>
        /// Sprite places the object at (x, y). Its local position is then set again so that z is
        /// -2, and a 2 by 1 collider is added.
        /// </summary>
        private static GameObject Button(GameObject parent, string name, float x, float y)
        {
            var go = Sprite(name, parent.transform, x, y).gameObject;
            go.transform.localPosition = new Vector3(x, y, -2);
            Collider(go, 2, 1);
            return go;
        }
    }
}
