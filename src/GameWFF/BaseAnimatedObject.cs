/*
 * Scene object that, when clicked, fires the StartAnim trigger on its assigned Animator; with no
 * Animator assigned, a click does nothing.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class BaseAnimatedObject : BaseWFFSceneObject
    {
        private const string StartAnimationTrigger = "StartAnim";
        [SerializeField] private Animator _animator;

        protected override void OnClick()
        {
            StartAnimator();
        }

        protected void StartAnimator()
        {
            if (_animator != null)
            {
                _animator.SetTrigger(StartAnimationTrigger);
            }
        }
    }
}
