/*
 * Opens the phone locker when the step is left: it stops running tweens on the sprites to hide,
 * fires the locker's Open trigger and fades those sprites. It sets the door and scheme add-objects
 * to conditions 1 and 2 and marks the door animation object Complete. After 0.5 s it slides the
 * door to local x -0.59 over 1 s and fades the key sprites.
 */
namespace Com.Game.Level1
{
    using System.Collections;
    using Com.Plugins.Sound;
    using UnityEngine;
    using Com.Plugins.Quest;

    /// <summary>
    /// Quest object 35 - Use scheme on locker phone
    /// </summary>
    public class QuestObjectUseScheme : TapQuestObject
    {
        [SerializeField]
        private Animator _doorLocker = null;

        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _lockerKeySprites = null;

        [SerializeField]
        private GameObject _door = null;

        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _spritesToHide = null;

        [SerializeField]
        private AbstractQuestObject _doorsAnim = null;

        /// <summary>
        /// The door add object. Switch 1 add object for open door.
        /// </summary>
        [SerializeField]
        private AbstractAddObject _doorAddObject = null;

        [SerializeField]
        private AbstractAddObject _schemeAddObject = null;
        
        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator ExitState()
        {
            // LeanTween.cancel on each game object stops tweens still running there before the new
            // fades start.
            this._spritesToHide.ForEach(a => {
                LeanTween.cancel(a.gameObject);
            });

            // "Open" must match a trigger parameter in the locker's animator controller.
            this._doorLocker.SetTrigger("Open");
            this._spritesToHide.ForEach(a => a.HideToAlpha(0.1f));

            this._doorAddObject.SetCondition(1);
            this._schemeAddObject.SetCondition(2);
            this._doorsAnim.State = QuestObjectState.Complete;
            yield return new WaitForSeconds(0.5f);
            LeanTween.moveLocalX(this._door, -0.59f, 1f);
            this._lockerKeySprites.ForEach(a => a.HideToAlpha(0.1f));
        }
    }
}
