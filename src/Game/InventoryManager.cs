/*
 * Keeps the list of held objects and mirrors each add and remove on the inventory panel and in
 * OnItemsInventory, with true for add and false for remove. After every change it writes the whole
 * list to the scene save. When a scene load ends it re-adds each saved type, resolved through
 * InventoryDictionary, with its saved usage count. Starting a pickup closes the panel if it is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Serialization;
using UnityEngine;

namespace Com.Game
{
	public class InventoryManager : BaseInventoryManager<InventoryManager>
	{
		private List<InventoryObject> _inventory = new List<InventoryObject>();

		public static event Action<bool> OnInventoryChangeState;
		public static event Action<InventoryObject, bool> OnItemsInventory;

		private void Start()
		{
			_panel.SetState(false);
		}

		public override int InventoryCount
		{
			get { return _inventory.Count; }
		}

		public override bool IsInventoryEmpty
		{
			get { return _inventory.Count == 0; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			PickUpObject.OnStartPickUp += StartPickUp;
			GameSceneSerializationController.OnLoadEnd += LoadInventory;
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			PickUpObject.OnStartPickUp -= StartPickUp;
			GameSceneSerializationController.OnLoadEnd -= LoadInventory;
		}

		public bool IsExistsInInventory(InventoryObjectType inventoryObject)
		{
			if (_inventory.FirstOrDefault(a => a.ObjectType == inventoryObject) != null) return true;

			return false;
		}

		public void AddToInventory(InventoryObject inventoryObject, int usageCount = -1)
		{
			PomogatorAnim();
			
			// Added before the panel is updated, so InventoryCount already includes this item when
			// the panel picks a slot for it.
			_inventory.Add(inventoryObject);
			if(OnItemsInventory!=null)
			{
				OnItemsInventory.Invoke(inventoryObject, true);
			}

			if (_panel.IsShowed)
			{
				MovePomogatorToPos();
			}

			(_panel as InventoryPanel).AddObject(inventoryObject, usageCount);

			// During LoadInventory this runs once per restored item, so the save is rewritten with
			// the items restored so far.
			SaveInventory();
		}

		public void RemoveFromInventory(InventoryObject inventoryObject)
		{
			_inventory.Remove(inventoryObject);
			if(OnItemsInventory!=null)
			{
				OnItemsInventory.Invoke(inventoryObject, false);
			}

			if (_panel.IsShowed) 
			{
				MovePomogatorToPos();
			}

			// Unlike adding, the save here is written before the panel part is removed.
			SaveInventory();

			(_panel as InventoryPanel).RemoveObject(inventoryObject);
		}

		protected override void InventoryChangeState(bool state)
		{
			if (OnInventoryChangeState != null) OnInventoryChangeState(state);
		}

		/// <summary>
		/// Builds the save form, one type plus usage count per held item; with no manager instance
		/// or no items it returns an empty list, never null.
		/// </summary>
		private List<GameLevelDataInventory> GetInventory()
		{
			if (Instance != null)
			{
				if (_inventory.Count > 0)
				{
					var inventory = new List<GameLevelDataInventory>();

					_inventory.ForEach(a =>
										{
											inventory.Add(new GameLevelDataInventory(a.ObjectType, a.UsageCount));
										});

					return inventory;
				}
				else
				{
					return new List<GameLevelDataInventory>();
				}
			}

			return new List<GameLevelDataInventory>();
		}

		private void SaveInventory()
		{
			GameSceneSerializationController.Instance.SaveInventory(GetInventory());
		}

		private void LoadInventory()
		{
			var inventory = GameSceneSerializationController.Instance.GetInventory();

			// A saved usage count of zero or less leaves the panel part's own count in place,
			// because the panel applies only positive counts.
			foreach (var inventoryObject in inventory) AddToInventory(InventoryDictionary.GetInventoryObject(inventoryObject.ObjectType), inventoryObject.ObjectUsageCount);
		}

		private void StartPickUp()
		{
			if (_panel.IsShowed) ShowHideInventory();
		}
	}
}
