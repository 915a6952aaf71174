/*
 * Fades a lamp's sprites in after 1–5 s, keeps them lit for 3–5 s, fades them out and repeats. The
 * first cycle runs on the caller's coroutine host and later cycles run on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.MainMenu
{
    public class MainMenuLampLights : MonoBehaviour {
        [SerializeField]
        List<tk2dSprite> _sprites = new List<tk2dSprite>();

        public IEnumerator TurningLight()
        {
            yield return new WaitForSeconds(Random.Range(1f, 5f));
            _sprites.ForEach(a => { a.ShowFromAlpha(2); });
            yield return new WaitForSeconds(Random.Range(3f, 5f));
            _sprites.ForEach(a => { a.HideToAlpha(2); });
            StartCoroutine(TurningLight());
        }
    }
}
