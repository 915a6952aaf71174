/*
 * Pick-up intro: it hides the object, moves the world to 8, and after 3 s fades in the lamp
 * circuit and shows the riddle. LoadActive skips the animation, sets the circuit to full alpha,
 * hides the helper and locks scrolling at 8.
 */
namespace Com.Game.Level1
{
    using System.Collections;
    using Com.Plugins.Quest;
    using UnityEngine;

    public class QuestObjectLamp : PickUpObject
    {
        [SerializeField]
        private tk2dSprite _lampCircuit = null; 

        protected override IEnumerator EnterState()
        {
            this.SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(8, 2, false);
            yield return new WaitForSeconds(3);
            this._lampCircuit.SetAlpha(0.2f, 1);
            this.ShowRiddle();
            this.SetStateSceneObject(true);
        }

        protected override IEnumerator ExitState()
        {
            // Defers by one frame before the helper reappears and scrolling is turned off.
            yield return new WaitForSeconds(0);
            InventoryManager.Instance.ShowPomogator(0.2f);
            BaseQuestManager.SetScrollState(false);
        }

        protected override void LoadActive()
        {
            this._lampCircuit.SetAlpha(1);
            InventoryManager.Instance.HidePomogator(0);
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(8);
        }
    }
}
