namespace Com.Game.Level2
{
    using UnityEngine;

    /// <summary>
    /// Game level2 petrushka body.
    /// </summary>
    public class GameLevel2PetrushkaBody : MonoBehaviour
    {
        /// <summary>
        /// The out of screen trigger name.
        /// </summary>
        private const string OutOfScreenTriggerName = "OutOfScreen";

        private const string PetrushkaIdleStateName = "petruska_idle";

        /// <summary>
        /// The main camera.
        /// </summary>
        [SerializeField]
        private tk2dCamera _mainCamera;

        /// <summary>
        /// The petrushka wpt.
        /// </summary>
        [SerializeField]
        private Transform _petrushkaWpt;

        /// <summary>
        /// The main animator.
        /// </summary>
        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// The self transform.
        /// </summary>
        private Transform _selfTransform;

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            // Caches the transform that Update reads every frame.
            this._selfTransform = this.transform;

        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            // Follows the waypoint every frame.
            this._selfTransform.position = this._petrushkaWpt.position;
            this.CheckToHide();
        }

        /// <summary>
        /// Checks to hide.
        /// </summary>
        private void CheckToHide()
        {
            // Past half the screen width plus 2 units from x = 0: with a width of 10 the limit is
            // 7.
            if (Mathf.Abs(this._selfTransform.position.x) > this._mainCamera.ScreenExtents.width / 2 + 2f)
            {
                // Plays idle only if it is not already playing, so the state is not restarted
                // every frame.
                if (!this._animator.GetCurrentAnimatorStateInfo(0).IsName(PetrushkaIdleStateName))
                {
                    this._animator.Play(PetrushkaIdleStateName);
                }
            }
        }

    }
}
