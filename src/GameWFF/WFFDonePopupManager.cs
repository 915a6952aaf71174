/*
 * Runs the popup shown when a WFF grid is finished. On Start it writes the static BoltCount into
 * the label and plays one sound. After 1.3 seconds it enables the close button's collider and
 * plays a second sound. After 5 seconds it closes on its own. The _isClosed guard means the menu
 * level load starts only once, whether the button or the timeout closes it first.
 */
using UnityEngine;
/// <summary>
/// WFF grid completed popup manager
/// </summary>
namespace Com.GameWFF
{
    public class WFFDonePopupManager : MonoBehaviour
    {
        #region Fields
        #region public static
        /// <summary>
        /// Count of getted Bolts
        /// </summary>
        public static int BoltCount;
        #endregion
        #region Serialized
        [SerializeField]
        private tk2dTextMesh _boltCountLabel;
        [SerializeField]
        private Collider _closeButtonCollider;
        #endregion
        #region Private
        private bool _isClosed;
        #endregion
        #endregion
        #region Methods
        #region private
        /// <summary>
        /// Init popup
        /// </summary>
        private void Start()
        {
            // A BoltCount of 7 is shown as "+7".
            _boltCountLabel.text	=	string.Format("+{0}", BoltCount.ToString());
            SoundItemManager.PlaySound("DefaultTydysh", string.Empty, null);
            Invoke("PlaySecondSound", 1.3f);
            Invoke("ClosePopup", 5);
        }
        /// <summary>
        /// Play sound and enable close button
        /// </summary>
        private void PlaySecondSound()
        {
            // The close button can take input only once its collider is enabled here.
            _closeButtonCollider.enabled =	true;
            SoundItemManager.PlaySound("DefaultQuestComplete", string.Empty, null);
        }
        #endregion
        #region public
        /// <summary>
        /// Callback for close button
        /// </summary>
        public void ClosePopup()
        {
            // Both the button and the 5-second Invoke call this, so the flag blocks a second level
            // load.
            if (!_isClosed)
            {
                _isClosed				=	true;
                LevelChanger.Instance.StartLoadLevel(LevelId.MenuChooseLevel, true, true);
            }
        }
        #endregion
        #endregion	
    }
}
