/*
 * Draggable inventory part that is dropped onto UsePanelPartSceneObject targets matching its
 * InventoryObjectType. A matching drop either sends it home, when the target is marked IsNotUsed,
 * or spends one use, optionally after waiting for a popup mini-game to finish; the target's Action
 * runs in every case. Each spend lowers the usage count for the current difficulty, and at zero
 * the part leaves the inventory and shrinks into the target's waypoint.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Com;

namespace Com.Game
{
	public class PanelPartInstrument : BasePanelPartInstrument<UsePanelPartSceneObject> {
		
		[SerializeField]
		private bool _isInstrument = false;
		
		[SerializeField]
		private int _usageCount = 1;
		[SerializeField]
		private int _usageCountLigth = 1;
		[SerializeField]
		public int UsageCount{
			get{
				// Normal difficulty reads and writes _usageCount and any other difficulty uses
				// _usageCountLigth, so the two counts are spent independently.
				return BaseQuestManager.Instance.CurrentDifficulty == Serialization.GameLevelsDifficulty.normal? _usageCount:_usageCountLigth;
			}
			set{
				if(BaseQuestManager.Instance.CurrentDifficulty == Serialization.GameLevelsDifficulty.normal){
					_usageCount = value;
				}else{
					_usageCountLigth = value;
				}
			}
		}
		
		[SerializeField]
		private InventoryObjectType _panelPart;
		private InventoryObject _inventoryObject;
		private Transform _chacedPanelPartWpTransform;
		protected override void OnAwake () {
			base.OnAwake();
			_inventoryObject = InventoryDictionary.GetInventoryObject(_panelPart);
		}
		
		public InventoryObject GetInventoryObject(){
			return _inventoryObject;
		}
		
		protected override void OnFaultAction () {
			BaseQuestManager.ShowFaultActionMessage(QuestGuidCommonPhrases.GetFaultUsagePanelPart());
			base.OnFaultAction();
		}

		/// <summary>
		/// Only targets whose part type matches are returned; no match yields an empty list.
		/// </summary>
		protected override List<UsePanelPartSceneObject> GetComparedSceneObjects (List<UsePanelPartSceneObject> sceneObjects) {
			var comparedObjcts = sceneObjects.Where(a=>a.ComparePanelPart(_panelPart)).ToList();
			if(comparedObjcts != null && comparedObjcts.Count>0){
				return comparedObjcts;
			}else{
				return new List<UsePanelPartSceneObject>();
			}

																  
		}
		
		protected override void InstrumentAction (UsePanelPartSceneObject comparedItem) {
			_chacedPanelPartWpTransform = comparedItem.GetPanelPartWp();
			// IsNotUsed targets send the part home and end the drag without spending a use.
			if(!comparedItem.IsNotUsed){
				DragEnabled = false;
				if(!comparedItem.IsOpenGamePopup){					
				EndUsePanelPart();
				}else{
					// The outcome waits for the mini-game callback, and drag stays disabled
					// meanwhile.
					GamePopupsManager.OnMiniGameComplite +=CheckPopupUsedItem;
				}
			}else{
				GoToStartPos(true);
				PanelPartDragEvent(PanelPartState.endDragUse);
			}
					
			comparedItem.Action();
		}
		
		
		private void CheckPopupUsedItem(PopupId id){
			GamePopupsManager.OnMiniGameComplite -=CheckPopupUsedItem;
			// PopupId.None counts as a popup closed without finishing, so the part goes home and
			// keeps its use.
			if(id == PopupId.None){
				GoToStartPos(true);
				PanelPartDragEvent(PanelPartState.endDragUse);
			}else{
				EndUsePanelPart();
			}
		}
		
		protected override void EndUsePanelPart(){
			// E.g. with a count of 1 the drop leaves 0: the part leaves the inventory, is parented
			// to the target waypoint and shrinks over 0.2 s before deactivating; with 2 it goes
			// home with 1 left.
			UsageCount --;
			if(UsageCount==0){
				BaseInventoryManager<InventoryManager>.Instance.RemoveFromInventory(_inventoryObject);
				_instanceTransform.parent = _chacedPanelPartWpTransform;
				LeanTween.moveLocal(gameObject, Vector3.zero, 0.2f);
				LeanTween.scale(gameObject, Vector3.zero, 0.2f).setOnComplete(()=>{
					gameObject.SetActive(false);
				});

			}else{
				GoToStartPos(true);
			}
			PanelPartDragEvent(PanelPartState.endDragUse);
		}
		protected override void CheckWorldBorderMove () {
			if(BaseQuestManager.IsScrollActive){
				// While the room scrolls, holding the part beyond 7.5 units on x scrolls toward
				// that side; e.g. x = -8 passes -1.
				if(Mathf.Abs(_instanceTransform.position.x) > 7.5f){
					RoomScrollableArea.Instance.MoveFromItemBorder(Mathf.Sign(_instanceTransform.position.x));
				}
			}
		}
		
	}
}
