/*
 * Places the battery in the photo frame. If _flashDrive is not yet Complete, ExitState shows the
 * battery image; otherwise it shows the code image instead. This mirrors the battery check in
 * GameLevel3PlacedFlashDriveToPhotoFrame.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedPhotoFrameBattery : UsePanelPartQuestObject
    {
        /// <summary>
        /// The flash drive.
        /// </summary>
        [SerializeField]
        AbstractQuestObject _flashDrive;
        /// <summary>
        /// The battery image.
        /// </summary>
        [SerializeField]
        tk2dSprite _batteryImage;
        /// <summary>
        /// The code image.
        /// </summary>
        [SerializeField]
        tk2dSprite _codeImage;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            if (_flashDrive.State != QuestObjectState.Complete)
            {
                _batteryImage.ShowFromAlpha(0.2f);
            }
            else
            {
                _codeImage.ShowFromAlpha(0.2f);
            }
        }

        protected override void LoadComplete()
        {
            // When the drive is already Complete, nothing is set here on load.
            if (_flashDrive.State != QuestObjectState.Complete)
            {
                _batteryImage.SetAlpha(1);
            }
        }
    }
}
