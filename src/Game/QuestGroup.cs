/*
 * Group that completes once all its listed objects are complete, in any order; entering Active
 * activates each of its start objects that is still Unactive.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.Game.Serialization;

namespace Com.Game
{
    public class QuestGroup : BaseCompositeQuestObject {
        
        [SerializeField]
        private List<AbstractQuestObject> _objectsToActiveOnStart = new List<AbstractQuestObject>();
		[SerializeField]
		private List<AbstractQuestObject> _objectsForComplete = new List<AbstractQuestObject>();

		protected override void LoadCompositeQuestObject () {
			if(_state != QuestObjectState.Complete){
			if(_objectsForComplete.Count>0){
				// On load, objects already complete are dropped; e.g. a group whose two objects
				// were both saved as complete finishes at once, as does an empty list.
				_objectsForComplete.RemoveAll(a=>a.State == QuestObjectState.Complete);
				if(_objectsForComplete.Count==0){
					CompleteCompositeQuestObject();
				}
			}else{
				CompleteCompositeQuestObject();
			}
			}
		}
		protected override IEnumerator EnterState () {
			_objectsToActiveOnStart.Where(a=>a.State==QuestObjectState.Unactive).ToList().ForEach(a=>a.State = QuestObjectState.Active);
			yield return new WaitForSeconds(0);
		}
		public override void CompleteObject (AbstractQuestObject questObject) {
			
			// Each reported completion removes that object, and the last one completes the group.
			_objectsForComplete.Remove(questObject); 
			if(_objectsForComplete.Count==0){
				CompleteCompositeQuestObject();
			}
		}
    }
}
