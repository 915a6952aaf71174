/*
 * Awake sets every pixel sprite's alpha to 0. StartAnim then runs a coroutine that calls
 * ShowFromAlpha with _pixelShowTime on the pixels in list order, waiting _pixelDelay after each.
 * With the default 0.05 s delay, a list of 20 pixels takes about one second to get through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Logo
{
    /// <summary>
    /// Shows the pixels of the logo one after another.
    /// </summary>
    public class CytanexPixelsAnimation : MonoBehaviour
    {
        [SerializeField]
        private List<tk2dSprite> _pixels = new List<tk2dSprite>();
        [SerializeField]
        private float _pixelDelay = 0.05f;
        [SerializeField]
        private float _pixelShowTime = 0.2f;

        private void Awake()
        {
            _pixels.ForEach(a => a.SetAlpha(0));
        }

        public void StartAnim()
        {
            StartCoroutine(ShowPixels());
        }

        private IEnumerator ShowPixels()
        {
            foreach (var pixel in _pixels)
            {
                pixel.ShowFromAlpha(_pixelShowTime);
                yield return new WaitForSeconds(_pixelDelay);
            }
        }
    }
}
