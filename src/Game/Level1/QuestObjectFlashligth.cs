/*
 * Opening cutscene: it records the level start time, hides the object and the helper, pans the
 * world, dims the shadow, switches the lamp renderers from on to off, returns to 38, fades in the
 * flashlight sprites, and only then re-enables the object and shows the riddle. Exit sets the
 * shadow object to condition 1, turns on the ray and sets the lighting to the right side.
 */
namespace Com.Game.Level1
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Com.Game.Quest;
    using Com.Plugins.Quest;
    using UnityEngine;

    public class QuestObjectFlashligth : TapQuestObject
    {
        [SerializeField]
        private AbstractAddObject _shadowObject = null;
        [SerializeField]
        private tk2dSprite _shadow = null;
        [SerializeField]
        private GameObject _flashlightRay = null;
        [SerializeField]
        private Renderer _lampOn = null;
        [SerializeField]
        private Renderer _lampOff = null;
        /// <summary>
        /// The flashlight.
        /// </summary>
        [SerializeField]
        private List<tk2dSprite> _flashlight = new List<tk2dSprite>();

        protected override IEnumerator EnterState() 
        {
            BaseQuestManager.Instance.CurrentLevelStartedTime = DateTime.Now;
            this.SetStateSceneObject(false);
            InventoryManager.Instance.HidePomogator(0);
            BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.left);
            // The one-argument call places the world at 0 first, so the move to 64 begins from
            // there; the 5 s wait below equals that call's second argument.
            BaseQuestManager.WorldSetPosition(0);
            BaseQuestManager.WorldSetPosition(64, 5, false);
            yield return new WaitForSeconds(5);
            this._shadow.ChangeAlpha(0.2f, 0, 1);
            this._lampOn.enabled = false;
            this._lampOff.enabled = true;
            yield return new WaitForSeconds(1);
            BaseQuestManager.WorldSetPosition(38);
            this._shadow.ChangeAlpha(1, 1, 0.9f);
            yield return new WaitForSeconds(2);
            this._flashlight.ForEach(a => a.ShowFromAlpha(1));
            yield return new WaitForSeconds(1f);
            this.SetStateSceneObject(true);
            this.ShowRiddle();
        }

        protected override IEnumerator ExitState() 
        {
            this._shadowObject.SetCondition(1);
            yield return new WaitForSeconds(0);
            this._flashlightRay.SetActive(true);
            BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.right);
        }

        protected override void LoadActive()
        {
            // Replays the whole intro on load, so CurrentLevelStartedTime is also reset to the
            // moment of loading.
            StartCoroutine(this.EnterState());
        }
    }
}
