/*
 * Shows the flash drive in the photo frame, and also the code image once _battery is Complete.
 * ExitState fades in the drive sprites and, half a second later, checks the battery. LoadComplete
 * applies the same result instantly. GameLevel3PlacedPhotoFrameBattery checks the drive the same
 * way, so the code image can appear from either side.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedFlashDriveToPhotoFrame : UsePanelPartQuestObject
    {
        /// <summary>
        /// The flash drive sprites.
        /// </summary>
        [SerializeField]
        List<tk2dSprite> _flashDriveSprites = new List<tk2dSprite>();
        /// <summary>
        /// The battery.
        /// </summary>
        [SerializeField]
        AbstractQuestObject _battery;
        /// <summary>
        /// The code image.
        /// </summary>
        [SerializeField]
        tk2dSprite _codeImage;

        protected override IEnumerator ExitState()
        {
            _flashDriveSprites.ForEach(a => a.ShowFromAlpha(0.2f));
            yield return new WaitForSeconds(0.5f);
            // The battery state is read after the half-second wait, not when the coroutine starts.
            if (_battery.State == QuestObjectState.Complete)
            {
                _codeImage.ShowFromAlpha(0.2f);
            }
        }

        protected override void LoadComplete()
        {
            _flashDriveSprites.ForEach(a => a.SetAlpha(1));
            if (_battery.State == QuestObjectState.Complete)
            {
                _codeImage.SetAlpha(1);
            }
        }
    }
}
