/*
 * Places inventory objects on the panel. The path to each type's panel part prefab comes from a
 * JSON config, and the prefab is loaded from Resources by that path and spawned in a slot. Removal
 * frees the slot again. Slots are InventoryWp records that pair a transform with the object they
 * hold, and more are created when the held count outgrows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Com.Game
{
	public class InventoryPanel : BaseInventoryPanel
	{
		[SerializeField]
		private TextAsset _panelPartsConfig;

		private List<InventoryObject> _currentInventory = new List<InventoryObject>();
		private List<InventoryPanelPartData> _panelPartsData = new List<InventoryPanelPartData>();

		public GameObject GetPanelPartPrefab(InventoryObjectType inventoryObject)
		{
			// The JSON config is parsed on the first lookup and kept; a config that parses to an
			// empty list is parsed again on every lookup.
			if(_panelPartsData.Count == 0)
			{
				_panelPartsData = JsonConvert.DeserializeObject<List<InventoryPanelPartData>>(_panelPartsConfig.text);
			}

			var panelPartConfig = _panelPartsData.Find(a => a.InventoryObject == inventoryObject);

			var result = panelPartConfig != null ? Resources.Load(panelPartConfig.PanelPartResourcesPath) as GameObject : null;

			if(result != null) return result;

			Debug.LogException(new Exception("Missing panel part with type: " + inventoryObject));

			return null;
		}

		public void AddObject(InventoryObject obj, int usageCount = -1)
		{
			if (!IsExistOnPanel(obj))
			{
				var go = SpawnIntrument(GetPanelPartPrefab(obj.ObjectType), GetInventoryWp(obj).Wp);

				obj.PanelGO = go.gameObject;
				_panelObjects.Add(go);

				// The default of -1, or any count not above zero, keeps the count the prefab
				// starts with.
				if(usageCount > 0) (go as PanelPartInstrument).UsageCount = usageCount;
			}
		}

		public void RemoveObject(InventoryObject obj)
		{
			// PanelGO must already be set by AddObject for this object.
			var comp = obj.PanelGO.GetComponent<BasePanelObject>();

			if (comp != null)
			{
				_panelObjects.Remove(comp);

				_inctrumentsWPs.FirstOrDefault(a => a.Object == obj).IsEmpty = true;

				// The index after the freed slot: freeing the slot at index 2 passes 3 to
				// RefreshPos.
				var index = _inctrumentsWPs.FindIndex(a => a.Object == obj) + 1;

				RefreshPos(index);
			}
		}

		private bool IsExistOnPanel(InventoryObject inventoryObject)
		{
			var result = _currentInventory.FirstOrDefault(a => a == inventoryObject);

			if (result != null) return true;

			return false;
		}

		private InventoryWp GetInventoryWp(InventoryObject obj)
		{
			// Once the items outnumber the slots, a new slot named wp1, wp2 and so on is created.
			// Like a free slot, it records the object and is marked occupied.
			if (InventoryManager.Instance.InventoryCount > _inctrumentsWPs.Count)
			{
				// InventoryManager adds the item to its list first. With three slots, adding a
				// fourth item makes the count 4 exceed 3 and creates wp4.
				var go = new GameObject(string.Format("wp{0}", (_inctrumentsWPs.Count + 1).ToString()));

				var inventoryWp = new InventoryWp(go.transform);

				inventoryWp.Object = obj;

				inventoryWp.IsEmpty = false;

				_inctrumentsWPs.Add(inventoryWp);

				return inventoryWp;
			}
			// Relies on a free slot existing whenever the held count does not exceed the slot
			// count.
			var result = _inctrumentsWPs.FirstOrDefault(a => a.IsEmpty == true);

			result.Object = obj;

			result.IsEmpty = false;

			return result;
		}
	}

	[Serializable]
	public class InventoryWp
	{
		public Transform Wp;
		public bool IsEmpty = true;

		[HideInInspector]
		public InventoryObject Object;

		[HideInInspector]
		public GameWFF.WorkForFixikBreakingInnerStep BreakingInnerStep;

		public InventoryWp(Transform wp)
		{
			Wp = wp;

			Object = null;

			BreakingInnerStep = null;

			IsEmpty = true;
		}
	}
}
