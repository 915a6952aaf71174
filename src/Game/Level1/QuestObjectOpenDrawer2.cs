/*
 * Tap quest object: entering its state turns _button on, and exiting it marks _popupShower
 * Complete. Both coroutines first yield a zero-second wait before acting.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game.Level1
{
    public class QuestObjectOpenDrawer2 : TapQuestObject
    {
        [SerializeField]
        private GameObject _button;
        [SerializeField]
        private AbstractQuestObject _popupShower;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0f);

            _button.SetActive(true);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            _popupShower.State = QuestObjectState.Complete;
        }
    }
}
