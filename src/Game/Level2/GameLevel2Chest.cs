using Com.Plugins.Sound;
namespace Com.Game.Level2
{
    using System.Collections;
    using System.Collections.Generic;

    using Com.Game.Quest;
    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Game level 2 chest.
    /// </summary>
    public class GameLevel2Chest : TapQuestObject
    {
        /// <summary>
        /// The object to hide.
        /// </summary>
        [SerializeField]
        private List<tk2dSprite> _objToHide;

        /// <summary>
        /// The object to show.
        /// </summary>
        [SerializeField]
        private List<tk2dSprite> _objToShow;

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator ExitState()
        {
            // A zero wait yields one frame before the fades start.
            yield return new WaitForSeconds(0);
            this._objToHide.ForEach(a => a.HideToAlpha(0.1f));
            this._objToShow.ForEach(a => a.ShowFromAlpha(0.1f));
        }

        /// <summary>
        /// Loads the complete.
        /// </summary>
        protected override void LoadComplete()
        {
            // On load the final state is set at once with no fade: hidden sprites at 0, shown at
            // 1.
            this._objToHide.ForEach(a => a.SetAlpha(0));
            this._objToShow.ForEach(a => a.SetAlpha(1));
        }
    }
}
