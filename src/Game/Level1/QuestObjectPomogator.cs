/*
 * Completes its own action when the inventory opens. While enabled it listens to
 * InventoryManager.OnInventoryChangeState and calls OnAction only when this object is Active and
 * the event passes true.
 */
namespace Com.Game.Level1
{
    using Com.Plugins.Quest;
    using UnityEngine;

    public class QuestObjectPomogator : TapQuestObject
    {
        [SerializeField]
        private tk2dSprite _lampCircuit = null; 

        protected override void OnEnable()
        {
            base.OnEnable();
            InventoryManager.OnInventoryChangeState += this.OpenPomogator;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Unsubscribing here mirrors the OnEnable subscription, so the static event no longer
            // calls into a disabled object.
            InventoryManager.OnInventoryChangeState -= this.OpenPomogator;
        }

        private void OpenPomogator(bool state)
        {
            if (State == QuestObjectState.Active && state)
            {
                this.OnAction();
            }
        }

        protected override void LoadActive()
        {
            this._lampCircuit.SetAlpha(1);
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(8);
        }
    }
}
