namespace Com.Game.Level2
{
    using System.Collections;

    using Com.Game.Quest;

    using UnityEngine;

    /// <summary>
    /// Game level 2 code to safe.
    /// </summary>
    public class GameLevel2CodeToSafe : UsePanelPartQuestObject
    {
        /// <summary>
        /// The safe lock.
        /// </summary>
        [SerializeField]
        private GameObject _safeLock = null;

        /// <summary>
        /// The safe anim object.
        /// </summary>
        [SerializeField]
        private ContainerAnimObject _safeAnimObj = null;

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator ExitState()
        {
            // The lock turns to -20 degrees over 1 second before the safe opens.
            LeanTween.rotateZ(this._safeLock, -20, 1);
            yield return new WaitForSeconds(1f);
            // The safe is run and then made active, a second before the riddle shows.
            this._safeAnimObj.Action();
            this._safeAnimObj.State = QuestObjectState.Active;
            yield return new WaitForSeconds(1f);
            this.ShowRiddle();
        }

        /// <summary>
        /// On load the lock is set straight to -20 degrees.
        /// </summary>
        protected override void LoadComplete()
        {
            this._safeLock.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -20));
        }
    }
}
