/*
 * Sequence that activates its listed objects one at a time, in order, and completes after the
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
    public class QuestSequence : BaseCompositeQuestObject {
     
        [SerializeField]
        private List<AbstractQuestObject> _questObjectSequence = new List<AbstractQuestObject>();
        
        private Queue<AbstractQuestObject> _questObjectQueue = new Queue<AbstractQuestObject>();

        protected override void LoadCompositeQuestObject () {
	        if(_state != QuestObjectState.Complete){
            // On load, finished objects are dropped so the queue resumes with the first unfinished
            // one.
            var questObjects = _questObjectSequence.Where(a=>a.State!=QuestObjectState.Complete).ToList();
            _questObjectSequence = questObjects;
            _questObjectQueue = new Queue<AbstractQuestObject>(questObjects);
	        }
        }

        /// <summary>
        /// Each call drops the list head, dequeues the next object and activates it, skipping
        /// objects already complete; an empty queue completes the sequence. E.g. with [A, B],
        /// becoming Active activates A, A's report activates B, and B's report completes the
        /// sequence.
        /// </summary>
        public override void CompleteObject (AbstractQuestObject questObject) {
            if(State == QuestObjectState.Active){
            if(_questObjectQueue.Count>0){
	            while (true) {
		            if(_questObjectQueue.Count>0){
			            _questObjectSequence.RemoveAt(0);
			            var newObj = _questObjectQueue.Dequeue();
			            if(State!=QuestObjectState.Complete && newObj.State!=QuestObjectState.Complete){
				            newObj.State = QuestObjectState.Active;
				            break;
			            }
		            }else{
						CompleteCompositeQuestObject();
						break;
					}
	            }
            }else{
                CompleteCompositeQuestObject();
            }
            }
        }

	    /// <summary>
	    /// Becoming Active starts the sequence by advancing once with no reported object, instead
	    /// of wiring taps.
	    /// </summary>
	    protected override void SetStateSceneObject(bool state){
		    if(state && _state == QuestObjectState.Active){
			    CompleteObject(null);
		    }
	    }

    }
}
