/*
 * Sets the object's scale to _startScale on Start, then tweens it to _endScale and back with a
 * LeanTween ping-pong loop, taking _pulseTiming seconds per leg.
 */
using UnityEngine;

namespace Com.GUISystem.Animations
{
    public class PulseAnimation : MonoBehaviour
    {
        [SerializeField]
        private Vector3 _startScale;
        [SerializeField]
        private Vector3 _endScale;
        [SerializeField]
        private float _pulseTiming;

        public void Start()
        {
            gameObject.transform.localScale = _startScale;
            LeanTween.scale(gameObject, _endScale, _pulseTiming).setLoopPingPong();
        }
    }
}
