/*
 * Tapping only shows the riddle, and only while the referenced quest object is not yet complete.
 */
using UnityEngine;

namespace Com.Game {
	public class NotUsePanelPartQuestObject : UsePanelPartQuestObject {
		
		[SerializeField]
		private AbstractQuestObject _playerBrokenQO;
		protected override void OnAction () {
			if(_playerBrokenQO.State != QuestObjectState.Complete){
				ShowRiddle();
			}
		}
	}
}
