/*
 * Shows game completion progress on a bar and an optional percent label, refreshing each time
 * BrokenWFFItem raises OnCompleteStep while this view is enabled. When progress reaches full it
 * awards 50 currency. Two seconds later it marks the game as passed and opens the done popup with
 * the currency gained since Init.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class GameProgressView : MonoBehaviour
    {
        [SerializeField] private tk2dUIProgressBar _progressBar;
        [SerializeField] private tk2dTextMesh _label;

        private int _startBoltsCount;

        private void OnEnable()
        {
            BrokenWFFItem.OnCompleteStep += RefreshProgress;   
        }

        private void OnDisable()
        {
            BrokenWFFItem.OnCompleteStep -= RefreshProgress;
        }

        public void Init()
        {
            RefreshProgress();
            // This count is recorded after the first refresh, and its difference to the final
            // count becomes BoltCount; for example, 120 at Init and 170 at the end gives 50.
            _startBoltsCount = PremiumCurrencyController.Instance.CurrencyCount;
        }

        private void RefreshProgress()
        {
            var progress = SceneManager<WorkForFixikGameController>.Instance.Progress;
            _progressBar.Value = progress;

            if (_label != null)
            {
                _label.text = string.Format("{0}%", Mathf.Round(progress * 100).ToString());
            }

            if (progress == 1)
            {
                PremiumCurrencyController.Instance.AddCurrency(50,Vector3.zero,GameObject.FindGameObjectWithTag("CurrencyVeiw").transform.position);
                Invoke("ShowWFFDone", 2f);
            }
        }

        private void ShowWFFDone()
        {
            SceneManager<WorkForFixikGameController>.Instance.IsPassedOnce = true;
            WFFDonePopupManager.BoltCount = PremiumCurrencyController.Instance.CurrencyCount - _startBoltsCount;
            CommonPopupsManager.ShowPopup(PopupId.CommonWffDone, 0);
        }
    }
}
