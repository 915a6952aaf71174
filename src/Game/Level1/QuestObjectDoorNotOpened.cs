/*
 * Plays a short door rattle on tap: the door slides to local x -0.49 and back to -0.11, and a flag
 * blocks another run until the coroutine ends.
 */
namespace Com.Game.Level1
{
    using System.Collections;

    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Quest object 36 - Door not opened
    /// </summary>
    public class QuestObjectDoorNotOpened : TapQuestObject
    {
        [SerializeField]
        private GameObject _door = null;

        /// <summary>
        /// True while Animate runs; OnAction checks it so repeated taps can't start overlapping
        /// tweens on the door.
        /// </summary>
        private bool _isAnimate = false;

        /// <summary>
        /// Called when [action].
        /// </summary>
        protected override void OnAction()
        {
            if (!this._isAnimate)
            {
                StartCoroutine(this.Animate());
            }
        }

        /// <summary>
        /// Animate this instance.
        /// </summary>
        /// <returns>ienumerator.</returns>
        private IEnumerator Animate()
        {
            this._isAnimate = true;
            LeanTween.moveLocalX(this._door, -0.49f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            LeanTween.moveLocalX(this._door, -0.11f, 0.5f);
            // Waits 1 s although the return tween takes 0.5 s, so taps stay ignored for 0.5 s
            // more; a full run lasts 1.5 s.
            yield return new WaitForSeconds(1f);
            this._isAnimate = false;
        }
    }
}
