/*
 * ExitState fires the "anim" trigger on _animator after a one-frame yield. LoadComplete instead
 * deactivates the scene object's GameObject.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3TapIron : TapQuestObject
    {
        /// <summary>
        /// The anim trigger.
        /// </summary>
        const string AnimTrigger = "anim";
        /// <summary>
        /// The animator.
        /// </summary>
        [SerializeField]
        Animator _animator;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _animator.SetTrigger(AnimTrigger);
        }

        protected override void LoadComplete()
        {
            _sceneObject.gameObject.SetActive(false);
        }
    }
}
