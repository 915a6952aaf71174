/*
 * Turns the lamp back on. Entry sets the shadow object to condition 2, swaps the on and off
 * renderers back, and activates the light; the mask is removed 0.1 s later and the riddle appears
 * 0.8 s after that. Exit sets condition 3, restores the left lighting, hides the light and clears
 * the guide.
 */
namespace Com.Game.Level1
{
    using System.Collections;
    using Com.Game.Quest;
    using Com.Plugins.Quest;
    using UnityEngine;

    public class QuestObjectFlashligthOff : TapQuestObject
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
            this._shadowObject.SetCondition(2);
            this._lampOn.enabled = true;
            this._lampOff.enabled = false;
            this._shadow.ChangeAlpha(0.2f, 0.9f, 0);
            yield return new WaitForSeconds(0.1f);
            this._flashlightLight.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            this._flashlightMask.SetActive(false);
            yield return new WaitForSeconds(0.8f);
            this.ShowRiddle();
        }

        protected override IEnumerator ExitState() 
        {
            this._shadowObject.SetCondition(3);
            // A zero-second wait still pushes the remaining steps to a later frame, after
            // condition 3 has been applied.
            yield return new WaitForSeconds(0);
            BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.left);
            this._flashlightLight.SetActive(false);
            BaseQuestManager.ClearGiud();
        }
    }
}
