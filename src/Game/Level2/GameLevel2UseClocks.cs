using Com.Plugins.Sound;
namespace Com.Game.Level2
{
    using System.Collections;

    using Com.Game.Quest;
    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Game level 2 use clocks.
    /// </summary>
    public class GameLevel2UseClocks : TapQuestObject
    {
        /// <summary>
        /// The pendulum anim trigger.
        /// </summary>
        private const string PendulumAnimTrigger = "Anim";

        /// <summary>
        /// The pendulum animator.
        /// </summary>
        [SerializeField]
        private Animator _pendulumAnimator;

        /// <summary>
        /// The open door.
        /// </summary>
        [SerializeField]
        private GameObject _openDoor;

        /// <summary>
        /// The closed door.
        /// </summary>
        [SerializeField]
        private GameObject _closedDoor;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            // The pendulum trigger fires and the open and closed doors swap.
            this._pendulumAnimator.SetTrigger(PendulumAnimTrigger);
            this._openDoor.SetActive(true);
            this._closedDoor.SetActive(false);
        }

        /// <summary>
        /// On load the same trigger fires, so the pendulum animation replays.
        /// </summary>
        protected override void LoadComplete()
        {
            this._pendulumAnimator.SetTrigger(PendulumAnimTrigger);
            this._openDoor.SetActive(true);
            this._closedDoor.SetActive(false);
        }
    }
}
