/*
 * Quest object that completes on the first tap, playing DefaultTap unless it has its own
 * onComplete sound.
 */
using UnityEngine;

namespace Com.Game
{
    public class TapQuestObject : AbstractQuestObject {
       
        protected override void OnAction () {
            State = QuestObjectState.Complete;
        }
        
        protected override System.Collections.Generic.List<QuestObjectSound> GetDefaultSounds(){
            return new System.Collections.Generic.List<QuestObjectSound>{
                new QuestObjectSound(QuestObjectSoundType.onComplete,"DefaultTap")
            };
        }
    }
}
