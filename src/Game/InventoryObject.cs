/*
 * An inventory entry by type, tied to its panel GameObject once shown; it reports remaining uses
 * and slides into a new slot.
 */
using System;
using UnityEngine;

namespace Com.Game
{
	[Serializable]
	public class InventoryObject
	{
		public InventoryObjectType ObjectType;

		public GameObject PanelGO;

		public InventoryObject(InventoryObjectType objectType)
		{
			ObjectType = objectType;
		}

		public int UsageCount
		{
			get
			{
				// An object with no panel part yet counts as one use.
				if (PanelGO != null)
				{
					return PanelGO.GetComponent<PanelPartInstrument>().UsageCount;
				}
				else
				{
					return 1;
				}
			}
		}

		public void GoToNewWp(Transform wp) 
		{
			if (PanelGO != null)
			{ 
				PanelGO.transform.parent = wp;
				LeanTween.moveLocal(PanelGO, Vector3.zero, 0.2f);
			}
		}
	}
}
