/*
 * Two-tap pick-up. The first tap raises OnStartPickUp and flies the scene object, enlarged and
 * moved to layer 8, to the screen centre, then schedules Hide after 2 seconds. A second tap, or
 * that timer, runs Hide once: the object shrinks toward PomogatorWp while its non-shadow sprites
 * fade, the inventory object is added, and 0.3 s later the quest completes, the scene object is
 * deactivated and OnEndPickUp fires. The pick-up step is not saved, so a saved complete object is
 * simply hidden on load.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace Com.Game
{
    public class PickUpObject : TapQuestObject {
		public static event Action OnStartPickUp;
		public static event Action OnEndPickUp;
		
		[SerializeField]
		private InventoryObjectType _inventoryObjectType;

		private InventoryObjectType _objectType {
			get {
					// The light variant is used only when the flag is set and the difficulty is
					// ligth; otherwise the normal type is used.
					return _isLigthObjectType && BaseQuestManager.Instance.CurrentDifficulty==Serialization.GameLevelsDifficulty.ligth?
						_inventoryObjectTypeLigth:_inventoryObjectType;
			}
		}
		
		[SerializeField]
		private bool _isLigthObjectType;
		[SerializeField]
		private InventoryObjectType _inventoryObjectTypeLigth;
		
		[SerializeField]
		private List<GameObject> _shadows = new List<GameObject>();
		[SerializeField]
		private Vector3 _onPickUpSize = new Vector3(3,3,1);
		[SerializeField]
		protected float _toScreenCenterMoveTime = 0.5f;
        

		private InventoryObject _inventoryObject;
		
		private PickUpState _currentState;
		private enum PickUpState{
			state1,
			state2,
			state3
		}
		
		private List<tk2dSprite> _sprites = new List<tk2dSprite>();
		
		protected override void OnLoaded () {
			_inventoryObject = InventoryDictionary.GetInventoryObject(_objectType);
			if(SceneObject != null)
			{
				// Shadow objects are left out so the fade skips them; GoToCenterScreen deactivates
				// them instead.
				_sprites = SceneObject.GetComponentsInChildren<tk2dSprite>().Where(a=>_shadows.FindIndex(b=>b==a.gameObject)<0).ToList();
			}

		}
		
		/// <summary>
		/// The sound and OnClick run on every tap, even after the pick-up has finished.
		/// </summary>
		protected override void OnAction () {
			PlaySound(QuestObjectSoundType.onComplete2);
			OnClick();
			switch (_currentState) {
			case PickUpState.state1:
				if(OnStartPickUp!=null){
					OnStartPickUp();
				}
				GoToCenterScreen();			
				_currentState = PickUpState.state2;
				break;
			case PickUpState.state2:
				Hide();
				_currentState = PickUpState.state3;
				break;
			default:
				return;
			}			
		}

		private void GoToCenterScreen(){
			_shadows.ForEach(a=>a.SetActive(false));
			SceneObject.transform.parent = BaseInventoryManager<InventoryManager>.Instance.PickUpedObjectsWp;
			SceneObject.GetComponentsInChildren<Transform>().ToList().ForEach(a=>a.gameObject.layer = 8);
			LeanTween.move(SceneObject.gameObject, Vector3.zero, _toScreenCenterMoveTime);
			LeanTween.scale(SceneObject.gameObject, _onPickUpSize, _toScreenCenterMoveTime);
			// Without a second tap Hide runs after 2 seconds; after a tap this later call finds
			// state3 and does nothing.
			Invoke("Hide", 2);
		}
		
		private void Hide(){
			// The state3 guard lets only the first call complete the pick-up.
			if(_currentState!=PickUpState.state3){
				_currentState = PickUpState.state3;
				LeanTween.move(SceneObject.gameObject, BaseInventoryManager<InventoryManager>.Instance.PomogatorWp.position, 0.3f);
				LeanTween.scale(SceneObject.gameObject, new Vector3(0.2f, 0.2f, 1), 0.3f);
				_sprites.ForEach(a=>a.HideToAlpha(0.3f));
				// SetComplete waits for the 0.3 s tweens before completing and deactivating the
				// object.
				Invoke("SetComplete", 0.3f);
				AddToInventory(_inventoryObject);	        
				OnPickUp();
			}

		}
		
		protected virtual void AddToInventory(InventoryObject inventoryObject){
			BaseInventoryManager<InventoryManager>.Instance.AddToInventory(inventoryObject);
		}
		
		private void SetComplete(){
			State = QuestObjectState.Complete;
			SceneObject.gameObject.SetActive(false);
			if(OnEndPickUp!=null){
				OnEndPickUp();
			}
		}
		
		protected virtual void OnPickUp(){
			
		}
		
		
		protected virtual void OnClick(){}
		

        protected override List<QuestObjectSound> GetDefaultSounds(){
            return new List<QuestObjectSound>{
                new QuestObjectSound(QuestObjectSoundType.onComplete,"DefaultPickUp2"),
                new QuestObjectSound(QuestObjectSoundType.onComplete2,"DefaultPickUp")
            };
        }

		/// <summary>
		/// An object saved as complete is hidden on load; a missing scene object only logs the
		/// name.
		/// </summary>
		protected override void LoadComplete () {
			if(SceneObject == null){
				Debug.Log(gameObject.name);
			}else{
				SceneObject.gameObject.SetActive(false);	
			}
					
		}
    }
}
