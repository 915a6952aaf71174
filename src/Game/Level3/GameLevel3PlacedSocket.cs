/*
 * Level 3 socket that, when placed, reveals one set of sprites and fades out another. Loading the
 * active state shows the mask, makes _objToShow invisible and _objToHide opaque. Loading the
 * complete state hides the mask and swaps those alphas, and ExitState does the same swap with
 * 0.1-second fades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedSocket : TapQuestObject
    {
        [SerializeField]
        private List<tk2dSprite> _objToShow;

        [SerializeField]
        private List<tk2dSprite> _objToHide;

        [SerializeField]
        private GameObject _mask;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            _mask.SetActive(false);

            _objToShow.ForEach(a =>
                {
                    a.ShowFromAlpha(time: 0.1f);
                });

            _objToHide.ForEach(a =>
                {
                    a.HideToAlpha(time: 0.1f);
                });
        }

        /// <summary>
        /// LoadActive and LoadComplete set final alphas directly, without fades.
        /// </summary>
        protected override void LoadActive()
        {
            _mask.SetActive(true);

            _objToShow.ForEach(a =>
                {
                    a.SetAlpha(0f);
                });

            _objToHide.ForEach(a =>
                {
                    a.SetAlpha(1f);
                });
        }

        protected override void LoadComplete()
        {
            _mask.SetActive(false);

            _objToShow.ForEach(a =>
                {
                    a.SetAlpha(1f);
                });
            
            _objToHide.ForEach(a =>
                {
                    a.SetAlpha(0f);
                });
        }
    }
}
