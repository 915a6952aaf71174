using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// Serves two steps, chosen by _isSecond. In the second step, entering sets the phone's add
    /// object to condition 2 and moves the phone button to Step2. In the first step, entering and
    /// loading a completed state run the same check. Router sparks are shown while the router
    /// antenna isn't Complete; otherwise this object marks itself Complete.
    /// </summary>
    public class QuestObjectOpenPhone : TapQuestObject
    {
        [SerializeField]
        private QuestObjectMobilePhoneState _phoneButton = null;

        [SerializeField]
        private AbstractAddObject _mobilePhoneAddObject = null;

        [SerializeField]
        private AbstractQuestObject _routerAntenQO = null;

        [SerializeField]
        private GameObject _routerSparks = null;

        [SerializeField]
        private bool _isSecond = false;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0f);

            if (this._isSecond)
            {
                this._mobilePhoneAddObject.SetCondition(2);
                this._phoneButton.State = (int)PhoneState.Step2;
            }
            else
            {
                // Reuses the load logic so entering and restoring give the same result.
                this.LoadComplete();
            }
        }

        protected override void LoadComplete()
        {
            if (!this._isSecond)
            {
                if (this._routerAntenQO.State != QuestObjectState.Complete)
                {
                    this._routerSparks.SetActive(true);
                }
                else
                {
                    this.State = QuestObjectState.Complete;
                }
            }
        }
    }
}
