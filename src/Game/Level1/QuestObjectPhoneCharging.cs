using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit, sets the phone's add object to condition 1 and moves the phone button to Step1, so
    /// the next tap opens the second phone popup. It also fades in each listed sprite over 0.2
    /// seconds.
    /// </summary>
    public class QuestObjectPhoneCharging : UsePanelPartQuestObject
    {
        [SerializeField]
        private List<tk2dSprite> _sprites = null;

        [SerializeField]
        private QuestObjectMobilePhoneState _phoneButton = null;

        [SerializeField]
        private AbstractAddObject _mobilePhoneAddObject = null;

        protected override IEnumerator ExitState()
        {
            this._mobilePhoneAddObject.SetCondition(1);
            this._phoneButton.State = (int)PhoneState.Step1;

            this._sprites.ForEach((a) =>
            {
                a.ShowFromAlpha(0.2f, null);
            });

            yield return new WaitForSeconds(0f);
        }
    }
}
