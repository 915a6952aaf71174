/*
 * Button that toggles the sound or music group through SoundItemManager and shows its sprite while
 * that group is enabled.
 */
using UnityEngine;

namespace Com
{
    public class SwitchSoundGroupButton : AbstractButton 
    {
        #region Unity Editor Variables
        [SerializeField]
        private Sounds.New.SoundGroup _group;
        [SerializeField]
        private GameObject _activeSprite;
        #endregion    

        protected override void Awake()
        {
            base.Awake();
            // The sprite starts from the stored state, which is enabled if never set.
            _activeSprite.SetActive(SoundItemManager.GetSoundGroupState(_group));
        }
           
        protected override void ButtonAction()
        {
            // Shows the sprite by the state returned after switching.
            _activeSprite.SetActive(SoundItemManager.SwitchSoundGroupState(_group));
        }        
    }
}
