/*
 * Swaps one panel part for another: Action removes this object's inventory item, shrinks and
 * destroys it over 0.2 s, and adds the configured part, without raising OnAction.
 */
using System;
using UnityEngine;

namespace Com.Game
{
	public class UsePanelPartPanelObject : UsePanelPartSceneObject
	{
		[SerializeField] private InventoryObjectType _panelPartToAdd;

		public override bool IsActive {
			get {
				return true;
			}
		}

		public override void Action () {
			BaseInventoryManager<InventoryManager>.Instance.RemoveFromInventory(GetComponent<PanelPartInstrument>().GetInventoryObject());
			LeanTween.scale(gameObject, Vector3.zero, 0.2f);
			Destroy(gameObject, 0.2f);
			BaseInventoryManager<InventoryManager>.Instance.AddToInventory(InventoryDictionary.GetInventoryObject(_panelPartToAdd));
		}
	}
}
