/*
 * Quest object built from other quest objects: it does no tap wiring of its own, turns praise off
 * on load, and on completion activates each object in _unlockOnComplete that is still Unactive.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Com.Game
{
    public class BaseCompositeQuestObject : AbstractQuestObject {

        [SerializeField]
        private List<AbstractQuestObject> _unlockOnComplete = new List<AbstractQuestObject>();
        /// <summary>
        /// Replaces the base loading, so _startPos is not cached and the LoadState hooks do not
        /// run.
        /// </summary>
        protected override void LoadObjectState () {
			IsPraiseShow =  false;
            LoadCompositeQuestObject();
        }
       
        protected void CompleteCompositeQuestObject(){
            State = QuestObjectState.Complete;
            _unlockOnComplete.Where(a=>a.State == QuestObjectState.Unactive).ToList().ForEach(a=>a.State = QuestObjectState.Active); 
        }

        protected override void SetStateSceneObject (bool state) {
            
        }
        
        protected virtual void LoadCompositeQuestObject () {
            
        }
    }
}
