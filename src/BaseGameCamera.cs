/*
 * Turns a tap on the first touch into a world raycast, ignoring touches that moved too far. Each
 * frame Update runs the check step before the cast step: CheckTouch records the start position
 * when a touch begins and sets the lock once it has moved beyond _dragDistance. CastTouch, when
 * that touch ends and the camera is active and unlocked, sends every ray hit to InputAction, which
 * subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com
{
    /// <summary>
    /// Casts a ray into the world on the release of a touch that did not drag and passes the hits to InputAction.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class BaseGameCamera : MonoBehaviour
    {
        /// <summary>
        /// Measured in screen pixels, since it is compared with touch positions.
        /// </summary>
        [SerializeField]
        private float _dragDistance = 20f;

        protected bool _isActive = true;
        protected bool _isLocked;

        /// <summary>
        /// After Awake these point to CastTouch and CheckTouch; Update calls them through
        /// CheckInput and ProcessingInput.
        /// </summary>
        protected Action CastInputMetod;
        protected Action CheckInputMetod;

        private Camera _camera;
        private Vector2 _startTouchPos;

        public bool IsActive
        {
            // Write-only: false stops the cast step, while touch tracking goes on.
            set { _isActive = value; }
        }

        private void Awake()
        {
            _camera = GetComponent<Camera>();
            CastInputMetod = CastTouch;
            CheckInputMetod = CheckTouch;
        }

        private void Update()
        {
            CheckInput();
            ProcessingInput();
        }

        protected virtual void CheckInput()
        {
            CheckInputMetod.Invoke();
        }

        protected virtual void ProcessingInput()
        {
            if (_isActive && !_isLocked)
            {
                CastInputMetod.Invoke();
            }
        }

        protected virtual void InputAction(List<RaycastHit> hits)
        {
        }

        private void CheckTouch()
        {
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    _startTouchPos = touch.position;
                    // A new touch clears any lock left by the previous one.
                    _isLocked = false;
                }
                else if ((touch.position - _startTouchPos).magnitude > _dragDistance)
                {
                    // For example, a start of (100, 100) and a touch now at (115, 115) are about
                    // 21.2 pixels apart, more than 20, so the touch is locked. Because the check
                    // runs first, a touch that moved on its ending frame is still locked.
                    _isLocked = true;
                }
            }
        }

        private void CastTouch()
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // RaycastAll returns every collider along the ray, in no guaranteed order.
                InputAction(Physics.RaycastAll(_camera.ScreenPointToRay(Input.GetTouch(0).position)).ToList());
            }
        }
    }
}
