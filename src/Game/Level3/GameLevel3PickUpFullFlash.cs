/*
 * Shows a charging popup for the flash. EnterState turns the scene object off, shows _popup, fills
 * _progressBar from 0 to 1 over two seconds and runs the _popupFrames move three times. It then
 * hides the popup, fades out the flash lamp and turns the scene object back on. LoadActive sets
 * the lamp's alpha to 0.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PickUpFullFlash : PickUpObject
    {
        /// <summary>
        /// The flash lamp.
        /// </summary>
        [SerializeField]
        tk2dSprite _flashLamp;
        /// <summary>
        /// The popup.
        /// </summary>
        [SerializeField]
        GameObject _popup;
        /// <summary>
        /// The progress bar.
        /// </summary>
        [SerializeField]
        tk2dUIProgressBar _progressBar;
        /// <summary>
        /// The popup frames.
        /// </summary>
        [SerializeField]
        GameObject _popupFrames;

        protected override IEnumerator EnterState()
        {
            SetStateSceneObject(false);
            _popup.SetActive(true);
            LeanTween.value(gameObject, 0, 1, 2)
                .setOnUpdate((float value) =>
                {
                    _progressBar.Value = value;
                });
            // Each clamp loop lasts 2/3 of a second, so three loops span the same two seconds as
            // the progress fill and the following wait.
            LeanTween.moveLocalX(_popupFrames, 4.12f, 2f / 3).setLoopType(LeanTweenType.clamp).setLoopCount(3);
            yield return new WaitForSeconds(2);
            _popup.SetActive(false);
            _flashLamp.HideToAlpha(0.2f);
            SetStateSceneObject(true);
        }

        protected override void LoadActive()
        {
            _flashLamp.SetAlpha(0);
        }
    }
}
