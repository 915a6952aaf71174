/*
 * Tapping opens the configured game popup; when a mini-game reports completion with the same
 * PopupId, the object completes and fires Action on each object in _drawer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Game.Serialization;

namespace Com.Game {
	public class GamePopupQuestObject : AbstractQuestObject {
		
		[SerializeField]
		private PopupId _popupId;
		[SerializeField]
		private List<AbstractQuestObject> _drawer = new List<AbstractQuestObject>();
			
		protected override void OnEnable () {
			base.OnEnable();
			// Completion reports are received only while the object is enabled.
			GamePopupsManager.OnMiniGameComplite +=OnMiniGameComplete;
		}
		protected override void OnDisable () {
			base.OnDisable();
			GamePopupsManager.OnMiniGameComplite -=OnMiniGameComplete;
		}

		protected override void OnAction () {
			GamePopupsManager.ShowGamePopup(_popupId, 0);
		}

		private void OnMiniGameComplete(PopupId id){
			if(id == _popupId){
				State = QuestObjectState.Complete;
				_drawer.ForEach(a=>a.Action());
			}
		}
	}
}
