/*
 * Makes one water object bob. Every 2–5 s it tweens the object's local Y over 2 s to a random
 * value between _minPosition and _maxPosition, then repeats. The wait is never shorter than the
 * tween, so moves don't overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.MainMenu
{
    public class MainMenuWaterLevel : MonoBehaviour
    {

        [SerializeField]
        GameObject _objectWithWater;
        [SerializeField]
        private float _minPosition;
        [SerializeField]
        private float _maxPosition;


        public IEnumerator WaterLeveling()
        {
            yield return new WaitForSeconds(Random.Range(2f, 5f));
            LeanTween.moveLocalY(_objectWithWater, Random.Range(_minPosition, _maxPosition), 2).setEase(LeanTweenType.linear);
            StartCoroutine(WaterLeveling());
        }

    }
}
