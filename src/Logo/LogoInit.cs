/*
 * Runs the logo splash. Start schedules four timed steps with Invoke: fading the Ralvomex sprites,
 * firing the toy Animator trigger, starting the pixel animation and asking the shared LevelChanger
 * to load the main menu. With the default delays the order is fade at 0.5 s, toy at 1 s, menu load
 * at 2 s and pixels at 2.75 s.
 */
using Com.Scenes;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Logo
{
    public class LogoInit: MonoBehaviour
    {
        [SerializeField]
        private float _logoAnimDelay = 0.5f;
        [SerializeField]
        private float _toyAnimDelay = 1f;
        [SerializeField]
        private float _logoTransitionDelay = 2f;
        [SerializeField]
        private float _pixelAnimDelay = 2.75f;

        [SerializeField]
        private List<tk2dSprite> _ralvomexLogo;
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private CytanexPixelsAnimation _pixelsAnimator;

        /// <summary>
        /// Trigger name that must match a trigger parameter in the toy Animator controller.
        /// </summary>
        private const string StartAnim = "StartAnim";

        #region Monobehaviour

        private void Start()
        {
            // Invoke finds these methods by their string names, so renaming any of them silently
            // drops its step. Every delay is counted from Start, not from the previous step.
            Invoke("HideRalvomex", _logoAnimDelay);
            Invoke("StartToyAnimation", _toyAnimDelay);
            Invoke("StartPixelAnimation", _pixelAnimDelay);
            Invoke("LoadHomeScene", _logoTransitionDelay);
        }

        #endregion Monobehaviour

        #region Private methods

        private void HideRalvomex()
        {
            _ralvomexLogo.ForEach(a => a.HideToAlpha(0.5f));
        }

        private void StartToyAnimation()
        {
            _animator.SetTrigger(StartAnim);
        }

        private void StartPixelAnimation()
        {
            _pixelsAnimator.StartAnim();
        }

        private void LoadHomeScene()
        {
            LevelChanger.Instance.StartLoadLevel(LevelId.MenuMain);
        }

        #endregion Private methods

    }
}
