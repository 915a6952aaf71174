/*
 * Completes when its scene object fires an action; later actions change nothing. The default
 * completion sound is DefaultUsePanelPart.
 */
using UnityEngine;

namespace Com.Game {
	public class UsePanelPartQuestObject : AbstractQuestObject {
		
		protected override void OnAction () {
			if(State != QuestObjectState.Complete){
				State = QuestObjectState.Complete;
			}

		}
        protected override System.Collections.Generic.List<QuestObjectSound> GetDefaultSounds(){
            return new System.Collections.Generic.List<QuestObjectSound>{
                new QuestObjectSound(QuestObjectSoundType.onComplete,"DefaultUsePanelPart")
            };
        }

	}
}
