/*
 * Shows an interstitial ad after every tenth completion event, counting quest-object completions
 * and WFF steps together. The count lives in this component only and is not saved.
 */
using UnityEngine;
using Com.Game;
using Com.GameWFF;

namespace Com.Services.Advertisment.Additional
{
    /// <summary>
    /// Show AD at specific moment
    /// </summary>
    public class GameShowAd : MonoBehaviour
    {
        #region Fields
        private int _completeCnt  =  0;
        /// <summary>
        /// Example: completions 1 to 9 only count, the 10th requests the ad and resets the counter,
        /// and the 11th counts as 1.
        /// </summary>
        private int _targetCnt    =  10;
        #endregion
        #region MonoBehaviour
        void Start()
        {
        }
        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void OnEnable()
        {
            AbstractQuestObject.OnComplete		+=  AdCounter;
            BrokenWFFItem.OnCompleteStep        +=  CountWff;
        }
        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void OnDisable()
        {
            AbstractQuestObject.OnComplete		-=  AdCounter;
            BrokenWFFItem.OnCompleteStep        -=  CountWff;
        }
        #endregion
        #region Callbacks
        private void AdCounter(AbstractQuestObject obj)
        {
            Refresh();
        }
        private void CountWff()
        {
            Refresh();
        }
        private void Refresh()
        {
            _completeCnt++;
            // The counter resets even when Show refuses, for example because of the cooldown, so
            // that chance is skipped rather than retried.
            if (_completeCnt == _targetCnt)
            {
                _completeCnt  =  0;
                AdvertismentController.Instance.Show(AdType.Interstitial);
            }
        }
        #endregion
    }
}
