/*
 * Light switch step: the riddle shows 1 s after entry. On exit the shadow object is set to
 * condition 2, the lamp renderers switch to on, and the flashlight light is activated 0.1 s before
 * the mask is turned off. LoadActive only shows the riddle again.
 */
namespace Com.Game.Level1
{
    using System.Collections;

    using Com.Game.Quest;
    using Com.Plugins.Quest;

    using UnityEngine;

    public class QuestObjectSwither : TapQuestObject
    {
        [SerializeField]
        private AbstractAddObject _shadowObject = null;
        [SerializeField]
        private tk2dSprite _shadow = null;
        [SerializeField]
        private Renderer _lampOn = null;
        [SerializeField]
        private Renderer _lampOff = null;
        [SerializeField]
        private GameObject _flashlightMask = null;
        [SerializeField]
        private GameObject _flashlightLight = null;

        protected override IEnumerator EnterState() 
        {
            yield return new WaitForSeconds(1);
            this.ShowRiddle();
        }

        protected override IEnumerator ExitState() 
        {
            this._shadowObject.SetCondition(2);
            yield return new WaitForSeconds(0);
            this._lampOn.enabled = true;
            this._lampOff.enabled = false;
            this._shadow.ChangeAlpha(0.2f, 0.9f, 0);
            // Uses the same 0.1 s spacing between light and mask as the entry sequence of
            // QuestObjectFlashligthOff.
            yield return new WaitForSeconds(0.1f);
            this._flashlightLight.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            this._flashlightMask.SetActive(false);
        }

        protected override void LoadActive()
        {
            this.ShowRiddle();
        }
    }
}
