using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On entering, plays the phone vibration sound, repositions the world and, after a second,
    /// shakes the hat in an endless rotation loop. On exit, it stops the sound and the shake, shows
    /// the first phone popup and waits 5 seconds. LoadActive restores the sound, the world position
    /// and the shake without the delay.
    /// </summary>
    public class QuestObjectHat : PickUpObject
    {
        [SerializeField]
        private GameObject _hat = null;

        protected override IEnumerator EnterState()
        {
            SoundItemManager.PlaySound("GameLevel1.MobilePhoneVibro");

            BaseQuestManager.WorldSetPosition(45f,2f,true);

            yield return new WaitForSeconds(1f);

            iTween.ShakeRotation(this._hat, iTween.Hash("z", 2f, "time", 1f, "looptype", iTween.LoopType.loop));
        }

        protected override IEnumerator ExitState()
        {
            SoundItemManager.StopSound(SoundItemManager.SoundStopType.key, "GameLevel1.MobilePhoneVibro");

            // Needed because the shake loops forever once started.
            iTween.Stop(this._hat);
            GamePopupsManager.ShowGamePopup(PopupId.GameLevel1MobilePhoneState1, 4f);

            yield return new WaitForSeconds(5f);
        }

        protected override void LoadActive()
        {
            SoundItemManager.PlaySound("GameLevel1.MobilePhoneVibro");
            BaseQuestManager.WorldSetPosition(45f);

            iTween.ShakeRotation(this._hat, iTween.Hash("z", 2f, "time", 1f, "looptype", iTween.LoopType.loop));
        }
    }
}
