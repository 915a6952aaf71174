/*
 * Shows a congratulation figure that fades in and out. On awake the figure is placed at the show
 * waypoint and made transparent. Start then plays it once: it enables _drytsTyts, fades in, holds,
 * fades out and disables _drytsTyts again. ShowDedus repeats the fade in and fade out on demand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
    public class DedusCongratulations : SceneManager<DedusCongratulations>
    {
        private const float HideDelayTime = 2.15f;

        [SerializeField] private GameObject _dedusObject;
        [SerializeField] private List<tk2dSprite> _dedusSprites = new List<tk2dSprite>();
        [SerializeField] private Transform _showWp;
        [SerializeField] private Transform _hideWp;
        [SerializeField] private GameObject _drytsTyts;

        private bool _isShowed;


        protected override void OnAwake()
        {
            _dedusObject.transform.position = _showWp.position;
            _dedusSprites.ForEach(a =>a.SetAlpha(0));
        }

        private IEnumerator Start()
        {
            _drytsTyts.SetActive(true);
            _dedusSprites.ForEach(a => a.ShowFromAlpha(0.2f));
            // Each fade takes 0.2 seconds, so the figure is fully visible for about 1.95 of the
            // 2.15 seconds.
            yield return new WaitForSeconds(HideDelayTime);
            _dedusSprites.ForEach(a => a.HideToAlpha(0.2f));
            yield return new WaitForSeconds(0.2f);
            _drytsTyts.SetActive(false);
        }

        public void ShowDedus()
        {
            _dedusSprites.ForEach(a => a.ShowFromAlpha(0.2f));
            // Invoke finds the method by its name, so renaming HideDedus silently drops the
            // delayed fade out.
            Invoke("HideDedus", HideDelayTime);
        }

        private void HideDedus()
        {
            _dedusSprites.ForEach(a => a.HideToAlpha(0.2f));
        }
    }
}
