/*
 * Shows the flash drive in the camera. ExitState calls ShowFromAlpha(0.2f) on every sprite in
 * _flashDriveSprites after a one-frame yield.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedFlashDriveToCamera : UsePanelPartQuestObject
    {
        /// <summary>
        /// The flash drive sprites.
        /// </summary>
        [SerializeField]
        List<tk2dSprite> _flashDriveSprites;
        /// <summary>
        /// The pick upped flash.
        /// </summary>
        [SerializeField]
        AbstractQuestObject _pickUppedFlash;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _flashDriveSprites.ForEach(a => a.ShowFromAlpha(0.2f));
        }

        protected override void LoadComplete()
        {
            // On load the drive sprites are only made opaque while _pickUppedFlash is not yet
            // Complete. Otherwise they keep whatever alpha they already have.
            if (_pickUppedFlash.State != QuestObjectState.Complete)
            {
                _flashDriveSprites.ForEach(a => a.SetAlpha(1));
            }
        }
    }
}
