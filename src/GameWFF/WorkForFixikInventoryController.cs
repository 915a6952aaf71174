/*
 * Singleton inventory for this game that keeps one inventory object per collected step. Adding
 * asks the panel to spawn the object, and removing takes it out of both the list and the panel.
 * Counts are always read from the singleton instance.
 */
using System.Collections.Generic;
using Com.Game;
using UnityEngine;

namespace Com.GameWFF
{
    public class WorkForFixikInventoryController : BaseInventoryManager<WorkForFixikInventoryController>
    {
        private List<WorkForFixikInventoryObject> _inventory = new List<WorkForFixikInventoryObject>();

        public override int InventoryCount
        {
            get
            {
                return Instance._inventory.Count;
            }
        }

        public override bool IsInventoryEmpty
        {
            get
            {
                return Instance._inventory.Count == 0;
            }
        }

        public void AddToInventory(WorkForFixikBreakingInnerStep breakingInnerStep)
        {
            PomogatorAnim();
            
            // The panel places the object using InventoryCount, which must not yet include this
            // step, so the list add happens only after AddObject returns.
            _inventory.Add((_panel as WorkForFixikInventoryPanel).AddObject(breakingInnerStep));

            if (Instance._panel.IsShowed)
            {
                Instance.MovePomogatorToPos();
            }
        }

        public void RemoveFromInventory(WorkForFixikBreakingInnerStep breakingInnerStep)
        {
            _inventory.Remove(breakingInnerStep.PanelGO.GetComponent<WorkForFixikInventoryObject>());
            (_panel as WorkForFixikInventoryPanel).RemoveObject(breakingInnerStep);
        }

    }
}
