/*
 * Runs the level-won popup on a timer. Start places a win object chosen by the current scene's
 * level and plays a first sound. After 1.3 s the close collider is enabled and a second sound
 * plays, and after 4 s the popup closes itself. ClosePopup shows the comics only once, whether it
 * is reached by the timer or called from outside.
 */
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

namespace Com.Game
{
    public class GameWinPopupManager : MonoBehaviour
    {
        #region Variables&properties

        [SerializeField] 
        private Transform _itemWp;

        [SerializeField]
        private Collider _closeButtonCollider;

        private bool _isClosed = false;

        private Dictionary<LevelId, string> _itemDictionary = new Dictionary<LevelId, string>()
        {
            { LevelId.GameLevel1, "Game/GameLevel1/winObj" },
            { LevelId.GameLevel2, "Game/GameLevel2/winObj" },
            { LevelId.GameLevel3, "Game/GameLevel3/winObj" },
        };

        #endregion

        #region Unity methods

        void Start()
        {
            string resourcesPath;
            // Levels other than the three listed get no win object; the sounds and timers still
            // run.
            if (_itemDictionary.TryGetValue(LevelsDictionary.GetLevelIdByName(Application.loadedLevelName), out resourcesPath))
            {
                GameObject text = Instantiate(Resources.Load(resourcesPath)) as GameObject;
                text.transform.parent = _itemWp;
                text.transform.localPosition = Vector3.zero;
            }
            SoundItemManager.PlaySound("DefaultTydysh", string.Empty, null);

            Invoke("PlaySecondSound", 1.3f);

            // PlaySecondSound and ClosePopup are found by their string names, so renaming either
            // breaks its timed call silently.
            Invoke("ClosePopup", 4f);
        }

        #endregion

        #region Private methods

        private void PlaySecondSound()
        {
            _closeButtonCollider.enabled = true;
            SoundItemManager.PlaySound("DefaultQuestComplete", string.Empty, null);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The _isClosed flag stops the timer and an earlier outside call from both showing the
        /// comics.
        /// </summary>
        public void ClosePopup()
        {
            if (!_isClosed)
            {
                _isClosed = true;
                BaseQuestManager.ShowCommics();
            }
        }

        #endregion
    }
}
