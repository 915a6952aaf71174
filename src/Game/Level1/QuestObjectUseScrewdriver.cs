/*
 * Screwdriver step: entry hides the object and moves the world to 32, and after 2.5 s it shows the
 * object, the smoke and the riddle. Exit removes the smoke and fades in the lamp glow. LoadActive
 * restores the scroll lock, position 32 and the smoke, while LoadComplete only sets the glow to
 * full alpha.
 */
namespace Com.Game.Level1
{
    using System.Collections;

    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Quest object 53 - Use screw driver to lamp
    /// </summary>
    public class QuestObjectUseScrewdriver : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _smoke = null;

        [SerializeField]
        private AbstractQuestObject _obj = null; 
        
        [SerializeField]
        private tk2dSprite _lampGlowing = null;

        protected override IEnumerator EnterState()
        {
            this.SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(32, 2, false);
            yield return new WaitForSeconds(2.5f);
            this.SetStateSceneObject(true);
            this._smoke.SetActive(true);
            this.ShowRiddle();
        }

        protected override IEnumerator ExitState()
        {
            this._smoke.SetActive(false);
            this._lampGlowing.SetAlpha(0.2f, 1);
            // No real wait here; this yield makes the method an iterator, which ends one frame
            // later.
            yield return new WaitForSeconds(0);
        }

        protected override void LoadActive()
        {
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(32);
            this._smoke.SetActive(true);
        }

        protected override void LoadComplete()
        {
            this._lampGlowing.SetAlpha(1);
        }
    }
}
