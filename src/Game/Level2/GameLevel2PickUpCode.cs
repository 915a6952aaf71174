/*
 * Plays a sequence in which _auto drives to local X 45.33 with spinning wheels, and then _code
 * moves onto _codeWp's position and rotation. EnterState turns the scene object off while this
 * runs and back on at the end, and it also hides _ball and turns off _fanParticles. LoadActive
 * sets the end result directly, making _code a child of _auto at the waypoint pose. LoadComplete
 * runs the base logic and then the same placement.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Level2
{

    public class GameLevel2PickUpCode : PickUpObject
    {
        /// <summary>
        /// The auto.
        /// </summary>
        [SerializeField]
        GameObject _auto;
        /// <summary>
        /// The ballon.
        /// </summary>
        [SerializeField]
        GameObject _ballon;
        /// <summary>
        /// The ball.
        /// </summary>
        [SerializeField]
        GameObject _ball;
        /// <summary>
        /// The code.
        /// </summary>
        [SerializeField]
        GameObject _code;
        /// <summary>
        /// The code wp.
        /// </summary>
        [SerializeField]
        Transform _codeWp;
        /// <summary>
        /// The fan particles.
        /// </summary>
        [SerializeField]
        GameObject _fanParticles;
        /// <summary>
        /// The wheels.
        /// </summary>
        [SerializeField]
        List<Transform> _wheels = new List<Transform>();

        protected override IEnumerator EnterState()
        {
            SetStateSceneObject(false);
            RoomScrollableArea.WorldSetPosition(0, 1f, false);
            // Local euler angles are reported in the range 0 to 360, so a Z tilt below 35 adds one
            // second, making the pause two seconds instead of one. A tilt of -40 reads as 320 and
            // gets no extra wait.
            if (_ballon.transform.localRotation.eulerAngles.z < 35)
            {
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(1);
            RoomScrollableArea.WorldSetPosition(64, 5, true);
            LeanTween.moveLocalX(_auto, 45.33f, 5);
            // The 0 to -360 tween over 0.3 seconds is clamp-looped, so it keeps restarting. Each
            // update sets every wheel's Z angle and keeps its X and Y, which spins the wheels
            // until the tween is cancelled.
            LeanTween.value(gameObject, 0, -360, 0.3f)
                .setOnUpdate((float angle) =>
                {
                    _wheels.ForEach(a => a.localRotation = Quaternion.Euler(new Vector3(a.localRotation.eulerAngles.x, a.localRotation.eulerAngles.y, angle)));
                })
                .setLoopClamp();
            // The five-second wait matches the five-second drive of _auto and the five-second
            // world move.
            yield return new WaitForSeconds(5);
            _ball.SetActive(false);
            // This cancels the looping wheel tween, which was started on this gameObject. The
            // _auto move was started on _auto and has already run its five seconds.
            LeanTween.cancel(gameObject);
            LeanTween.move(_code, _codeWp.position, 1);
            LeanTween.rotate(_code, _codeWp.rotation.eulerAngles, 1);
            yield return new WaitForSeconds(1);
            SetStateSceneObject(true);
            _fanParticles.SetActive(false);
        }

        protected override void LoadActive()
        {
            _auto.transform.localPosition = new Vector3(45.33f,
              _auto.transform.localPosition.y, _auto.transform.localPosition.z);
            // _code is made a child of _auto and then given _codeWp's world position and rotation.
            _code.transform.parent = _auto.transform;
            _code.transform.position = _codeWp.position;
            _code.transform.rotation = _codeWp.rotation;
            _ball.SetActive(false);
        }

        protected override void LoadComplete()
        {
            // The base logic runs first, then the same end placement as LoadActive.
            base.LoadComplete();
            LoadActive();
        }
     }
    }
