/*
 * Fills an achievement info popup from the achievement chosen in the static Achievement field: a
 * preview object loaded from Resources, localized title and description, the reward number and a
 * collect button. Start looks the achievement up once and does nothing further if the lookup gives
 * null. The collect button calls back into ReciveAchive, which marks the achievement received,
 * redraws the button and closes the popup.
 */
using System.Linq;
using Com.Achivements;
using SmartLocalization;
using UnityEngine;

namespace Com
{
    public class AchievementInfoPopupManager : MonoBehaviour
    {
        /// <summary>
        /// Read only in Start, so it must be set before the popup instance starts; changing it
        /// later does not update a popup that is already open.
        /// </summary>
        public static AchievementId Achievement;

        #region Variables&properties

        [SerializeField] 
        private Transform _achievementPreviewWp;

        [SerializeField] 
        private tk2dTextMesh _achievementTitleLabel;

        [SerializeField] 
        private tk2dTextMesh _achievementDescriptoionLabel;

        [SerializeField] 
        private tk2dTextMesh _achievementRewardLabel;

        [SerializeField] 
        private AchievementInfoCollectButton _collectButton;

        private BaseAchievement _achievementData;

        #endregion

        #region Unity methods

        private void Start()
        {
            _achievementData = AchievementDictionary.GetAchivement(Achievement);

            if (_achievementData != null)
            {
                // Parenting first and then resetting local position and scale puts the preview at
                // the wrapper's origin at unit scale, whatever its prefab transform was.
                var achievementPreviewObject = Instantiate(Resources.Load(_achievementData.PreviewResourcesPath)) as GameObject;
                achievementPreviewObject.transform.parent = _achievementPreviewWp;
                achievementPreviewObject.transform.localPosition = Vector3.zero;
                achievementPreviewObject.transform.localScale = Vector3.one;

                // GetComponentsInChildren includes the root's own Transform, so the root and every
                // descendant go on layer 13.
                achievementPreviewObject.GetComponentsInChildren<Transform>().ToList().ForEach(a =>
                {
                    a.gameObject.layer = 13;
                });

                _achievementTitleLabel.text = LanguageManager.Instance.GetTextValue(_achievementData.TitleLocalizationKey);
                _achievementDescriptoionLabel.text = LanguageManager.Instance.GetTextValue(_achievementData.DescriptionLocalizationKey);
                _achievementRewardLabel.text = _achievementData.RewardOnComplete.ToString();

                RefreshCollectButton();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Three cases: already received shows the done text with the button off; ready shows the
        /// gather text with the button on; otherwise the gather text with the button off.
        /// </summary>
        private void RefreshCollectButton()
        {
            if (_achievementData.IsRecived)
            {
                _collectButton.SetState(false, LanguageManager.Instance.GetTextValue("CommonPopups.Achievement.GatherDone"));
            }
            else if (_achievementData.IsReadyToRecive)
            {
                _collectButton.SetState(true, LanguageManager.Instance.GetTextValue("CommonPopups.Achievement.Gather"));
            }
            else
            {
                _collectButton.SetState(false, LanguageManager.Instance.GetTextValue("CommonPopups.Achievement.Gather"));
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The button is redrawn before the popup closes.
        /// </summary>
        public void ReciveAchive()
        {
            _achievementData.IsRecived = true;
            RefreshCollectButton();
            CommonPopupsManager.Close();
        }

        #endregion

    }
}
