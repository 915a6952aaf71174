/*
 * Inventory panel that spawns step objects into waypoint slots and frees the slots again. A new
 * object takes the first empty waypoint or a newly created one, and is then initialised with its
 * step and registered with the game controller by usage id. Removal marks the step's waypoint
 * empty and refreshes positions from the slot after it.
 */
using System.Linq;
using Com.Game;
using UnityEngine;

namespace Com.GameWFF
{
    public class WorkForFixikInventoryPanel : BaseInventoryPanel
    {
        public WorkForFixikInventoryObject AddObject(WorkForFixikBreakingInnerStep breakingInnerStep)
        {
            var panelGO = SpawnIntrument(Resources.Load(breakingInnerStep.PanelPartResourcesPath) as GameObject,
                GetInventoryWp(breakingInnerStep).Wp);
            var inventoryScript = panelGO.GetComponent<WorkForFixikInventoryObject>();
            inventoryScript.Init(breakingInnerStep);
            SceneManager<WorkForFixikGameController>.Instance.SetPanelGO(breakingInnerStep.UsageId, panelGO);
            _panelObjects.Add(panelGO);
            return inventoryScript;
        }

        public void RemoveObject(WorkForFixikBreakingInnerStep breakingInnerStep)
        {
            _panelObjects.Remove(breakingInnerStep.PanelGO.GetComponent<BasePanelObject>());
            // The step must own a waypoint here. The next index is one past it, so a step in slot
            // 1 refreshes from slot 2.
            _inctrumentsWPs.FirstOrDefault(a => a.BreakingInnerStep == breakingInnerStep).IsEmpty = true;
            var index = _inctrumentsWPs.FindIndex(a => a.BreakingInnerStep == breakingInnerStep) + 1;
            RefreshPos(index);
        }


        private InventoryWp GetInventoryWp(WorkForFixikBreakingInnerStep breakingInnerStep)
        {
            // Creates a new waypoint when every one is taken: the count does not yet include this
            // step, which is added after the panel. The new one records the step and is occupied.
            if (BaseInventoryManager<WorkForFixikInventoryController>.Instance.InventoryCount >= _inctrumentsWPs.Count)
            {
                // The name matches the waypoint's future position, so with three waypoints the new
                // one is called wp4.
                var go = new GameObject(string.Format("wp{0}",(_inctrumentsWPs.Count + 1).ToString()));
                var newWP = new InventoryWp(go.transform);
                newWP.BreakingInnerStep = breakingInnerStep;
                newWP.IsEmpty = false;
                _inctrumentsWPs.Add(newWP);
                return newWP;
            }
            // Otherwise reuses the first free slot.
            var wp = _inctrumentsWPs.FirstOrDefault(a => a.IsEmpty == true);
            wp.BreakingInnerStep = breakingInnerStep;
            wp.IsEmpty = false;
            return wp;
        }
    }
}
