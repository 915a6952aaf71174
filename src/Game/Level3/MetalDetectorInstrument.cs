/*
 * A drag instrument that senses GameLevel3BoltSceneObject instances near its check point. Starting
 * and ending a drag raise the static OnDragMetalDetector event with true and false, and scale the
 * instrument to 1.5 or back to 1. Each drag update sorts the nearest bolt into a Zone and sets the
 * BoltDetected bool, the animator speed and the sound pitch from it. Ending the drag clears the
 * bool and stops the sound. _isSoundPlayed tracks whether the audio was started, so Play and Stop
 * only run when that changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Com.Game.Level3
{
    public class MetalDetectorInstrument : PanelPartInstrument
    {
        /// <summary>
        /// Zone.
        /// </summary>
        enum Zone
        {
            none = 0,
            /// <summary>
            /// The values run opposite to the names. CheckBolts casts a level from 1 to 3, so 3
            /// becomes zone1, 2 becomes zone2 and 1 becomes zone3, which is the closest.
            /// </summary>
            zone1 = 3,
            zone2 = 2,
            zone3 = 1
        }
        /// <summary>
        /// The bolt detected animator trigger.
        /// </summary>
        const string BoltDetectedAnimatorTrigger = "BoltDetected";
        /// <summary>
        /// The audio source.
        /// </summary>
        [SerializeField]
        AudioSource _audioSource;
        /// <summary>
        /// Metall detactor radius
        /// </summary>
        [SerializeField]
        float _metalDetactorRadius = 3;
        /// <summary>
        /// The instance GO.
        /// </summary>
        GameObject _instanceGO;
        /// <summary>
        /// Is sound played?
        /// </summary>
        bool _isSoundPlayed;
        /// <summary>
        /// Occurs when on drag metal detector.
        /// </summary>
        public static event Action<bool> OnDragMetalDetector;

        protected override void OnAwake()
        {
            base.OnAwake();
            // This object is cached for the scale tweens in OnStartDrag and OnEndDrag.
            _instanceGO = gameObject;
        }

        protected override void OnStartDrag()
        {
            if (OnDragMetalDetector != null)
            {
                OnDragMetalDetector(true);
            }

            LeanTween.scale(_instanceGO, new Vector3(1.5f, 1.5f, 1), 0.2f);
        }

        protected override void OnEndDrag()
        {
            if (OnDragMetalDetector != null)
            {
                OnDragMetalDetector(false);
            }

            LeanTween.scale(_instanceGO, new Vector3(1, 1, 1), 0.2f);
            _animator.SetBool(BoltDetectedAnimatorTrigger, false);
            StopSound();
        }

        protected override void OnGameDragUpdate()
        {
            base.OnGameDragUpdate();
            // The closer the bolt, the faster the feedback: zone1 uses speed 1 and pitch 1, zone2
            // uses speed 3 and pitch 1.5, and zone3 uses speed 3 and pitch 3.
            switch (CheckBolts())
            {
                case Zone.none:
                    _animator.SetBool(BoltDetectedAnimatorTrigger, false);
                    StopSound();
                    break;

                case Zone.zone1:
                    _animator.SetBool(BoltDetectedAnimatorTrigger, true);
                    _animator.speed = 1;
                    PlaySound(1);
                    break;

                case Zone.zone2:
                    _animator.SetBool(BoltDetectedAnimatorTrigger, true);
                    _animator.speed = 3;
                    PlaySound(1.5f);
                    break;

                case Zone.zone3:
                    _animator.SetBool(BoltDetectedAnimatorTrigger, true);
                    _animator.speed = 3;
                    PlaySound(3);
                    break;
            }
        }

        /// <summary>
        /// The pitch is updated on every call, but Play only runs when the sound is not already
        /// started. Moving between zones therefore changes the pitch without restarting the sound.
        /// </summary>
        void PlaySound(float pitchValue)
        {
            _audioSource.pitch = pitchValue;

            if (!_isSoundPlayed)
            {
                _isSoundPlayed = true;
                _audioSource.Play();
            }
        }

        void StopSound()
        {
            if (_isSoundPlayed)
            {
                _isSoundPlayed = false;
                _audioSource.Stop();
            }
        }

        /// <summary>
        /// Check bolts.
        /// </summary>
        /// <returns>The bolts.</returns>
        Zone CheckBolts()
        {
            // The cast starts from the check point's X and Y with Z forced to -200, and it runs
            // 1000 units along the check point's forward vector.
            Vector3 checkPoint = new Vector3(_checkTargetPoint.position.x, _checkTargetPoint.position.y, -200);

            // Equal start and end points make the capsule a sphere of radius _metalDetactorRadius.
            // Only hits whose transform has a GameLevel3BoltSceneObject are kept.
            List<RaycastHit> trigged = Physics.CapsuleCastAll(checkPoint,
            checkPoint, _metalDetactorRadius, _checkTargetPoint.forward, 1000)
                .Where(a => a.transform.GetComponent<GameLevel3BoltSceneObject>() != null).ToList();

            if (trigged.Count > 0)
            {
                // A linear scan keeps the smallest planar distance among the hits.
                float minDistance = GetDistanceToBolt(trigged[0].transform);

                for (int i = 1; i < trigged.Count; i++)
                {
                    float tmpDistance = GetDistanceToBolt(trigged[i].transform);
                    if (minDistance > tmpDistance)
                    {
                        minDistance = tmpDistance;
                    }
                }

                // With the default radius 3 the level is floor(distance): 0.8 gives 0, clamped to
                // 1 (zone3); 2.5 gives 2 (zone2); 4 gives 4, clamped to 3 (zone1). With radius 6,
                // a distance of 1.2 gives floor(2.4) = 2.
                int lvlDifference = Mathf.FloorToInt(minDistance * _metalDetactorRadius / 3);
                return (Zone)Mathf.Clamp(lvlDifference, 1, 3);
            }
            else
            {
                return Zone.none;
            }
        }

        /// <summary>
        /// Gets the distance to bolt.
        /// </summary>
        /// <returns>The distance to bolt.</returns>
        /// <param name="bolt">Bolt.</param>
        float GetDistanceToBolt(Transform bolt)
        {
            // Only X and Y are used and Z is ignored, which matches the cast start that replaces
            // Z.
            return Mathf.Sqrt(Mathf.Pow(bolt.position.x - _checkTargetPoint.position.x, 2) +
            Mathf.Pow(bolt.position.y - _checkTargetPoint.position.y, 2));
        }
    }
}
