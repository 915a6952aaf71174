/*
 * Draggable inventory object bound to one breaking step. It matches only broken items that accept
 * the step's usage id. On a match it applies the step to the item. It then returns to its start
 * position while the step is still needed; otherwise it leaves the inventory and flies onto the
 * item before being destroyed.
 */
using System.Linq;
using Com.Game;
using UnityEngine;

namespace Com.GameWFF
{
    public class WorkForFixikInventoryObject : BasePanelPartInstrument<BrokenWFFItem>
    {
        private WorkForFixikBreakingInnerStep _breakingInnerStep;
        [SerializeField] private bool _isAchievementObj;
        [SerializeField] private AchievementId _achievement;

        private Transform _cachedPanelPartWpTransform;


        public void Init(WorkForFixikBreakingInnerStep breakingInnerStep)
        {
            _breakingInnerStep = breakingInnerStep;

        }

        protected override System.Collections.Generic.List<BrokenWFFItem> GetComparedSceneObjects(System.Collections.Generic.List<BrokenWFFItem> sceneObjects)
        {
            return
                sceneObjects.Where(a => a.ComparePanelPart(_breakingInnerStep.UsageId)).ToList();
        }


        protected override void OnFaultAction()
        {
            // The fault phrase plays only when _onPanel is false.
            if (!_onPanel)
            {
                SoundItemManager.PlaySound(QuestGuidCommonPhrases.GetFaultUsagePanelPart(), "guide");
            }
            base.OnFaultAction();

        }

        protected override void InstrumentAction(BrokenWFFItem comparedItem)
        {
            if (_isAchievementObj)
            {
                AchievementDictionary.AchiveAction(_achievement);
            }
            SoundItemManager.PlaySound(QuestGuidCommonPhrases.GetPraise(), "guide");
            comparedItem.Action(_breakingInnerStep.UsageId);
            // Cached so that EndUsePanelPart can fly the used object onto the item it was applied
            // to.
            _cachedPanelPartWpTransform = comparedItem.transform;
            DragEnabled = false;
            EndUsePanelPart();
        }

        protected override void EndUsePanelPart()
        {
            var isNecessary =
                SceneManager<WorkForFixikGameController>.Instance.IsNecessaryPanelPart(_breakingInnerStep.UsageId);

            if (isNecessary)
            {
                GoToStartPos(true);
            }
            else
            {
                BaseInventoryManager<WorkForFixikInventoryController>.Instance.RemoveFromInventory(_breakingInnerStep);
                // The object is first removed from the inventory and the panel, which frees its
                // waypoint, and only then reparented to the item and tweened to its local origin.
                _instanceTransform.parent = _cachedPanelPartWpTransform;
                LeanTween.moveLocal(gameObject, Vector3.zero, 0.2f);
                DestroyInstrument();
            }
            
            PanelPartDragEvent(PanelPartState.endDragUse);
        }
    }
}
