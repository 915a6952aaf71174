/*
 * Quest object that completes once the inventory holds a configured item type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class CombinePanelPartsQuestObject : AbstractQuestObject
	{
		[SerializeField] private InventoryObjectType _inventoryObjectType;
	
		protected override void OnEnable()
		{
			base.OnEnable();
			InventoryManager.OnItemsInventory += CheckComplete;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			InventoryManager.OnItemsInventory -= CheckComplete;
		}

		/// <summary>
		/// After a zero-length wait it checks the inventory, so an item picked up before this state
		/// began still completes the quest object.
		/// </summary>
		protected override IEnumerator EnterState()	{
			yield return new WaitForSeconds(0f);

			if(BaseInventoryManager<InventoryManager>.Instance.IsExistsInInventory(_inventoryObjectType))
				State = QuestObjectState.Complete;
		}

		/// <summary>
		/// Only an addition of the matching type counts, and only while Active, so removals or
		/// repeat events after completion change nothing.
		/// </summary>
		private void CheckComplete(InventoryObject inventoryObject, bool isAdded)
		{
			if(State == QuestObjectState.Active && inventoryObject.ObjectType == _inventoryObjectType && isAdded)
				State = QuestObjectState.Complete;
		}

		protected override List<QuestObjectSound> GetDefaultSounds ()
		{
			return new List<QuestObjectSound>(){new QuestObjectSound(QuestObjectSoundType.onComplete, "DefaultСombinePanelParts")};
		}
	}
}
