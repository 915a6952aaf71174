/*
 * Each frame, until the game is complete, Update polls the first touch through InputMetod.
 * RotateLamp turns each rightward move over the lamp into rotation and adds it to a running
 * distance. When that distance reaches _targetDistance, CompleteGame closes the popup and input
 * polling stops. The tutorial hand loop starts in Awake. It runs until a counted drag clears
 * _isTutorShowed. It restarts after more than 5 seconds pass with no RotateLamp call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// Lamp-turning mini-game: dragging rightwards across the lamp rotates it, and once the
    /// accumulated drag reaches the target distance the lamp popup closes.
    /// </summary>
    public class GameLevel1LampController : MonoBehaviour
    {
        [SerializeField]
        private LayerMask _raycastLayerMask = ~0;

        [SerializeField]
        private Transform _lamp = null;

        [SerializeField]
        private tk2dSprite _tutorHand = null;

        [SerializeField]
        private tk2dSprite _tutorArrow = null;

        [SerializeField]
        private Transform _handStartWp = null;

        [SerializeField]
        private Transform _handEndWp = null;

        [SerializeField]
        private float _targetDistance = 23.04f;

        [SerializeField]
        private float _targetAngle = 720f;

        private Camera _camera = null;

        private float _rotateKoef = 0f;

        /// <summary>
        /// Sum of counted rightward movement in world units; it only grows.
        /// </summary>
        private float _currentDistance = 0f;

        private Vector3 _currentTouchPos = Vector3.zero;

        private Vector3 _lastTouchPos = Vector3.zero;

        private bool _isGameComplete = false;

        private bool _isTutorShowed = false;

        /// <summary>
        /// Time of the last RotateLamp call, used for the 5-second idle check.
        /// </summary>
        private DateTime _lastTime = new DateTime();

        /// <summary>
        /// Always returns TouchInput, so Update drives the game from touches.
        /// </summary>
        private Action InputMetod
        {
            get
            {
                return this.TouchInput;
            }
        }

        private void Awake()
        {
            // Degrees per world unit of drag: 720 / 23.04 = 31.25, so dragging the full target
            // distance turns the lamp two full turns.
            this._rotateKoef = this._targetAngle / this._targetDistance;

            // Needs an active object tagged GamePopupsCamera with a Camera, since screen points
            // are converted with it.
            this._camera = GameObject.FindGameObjectWithTag("GamePopupsCamera").GetComponent<Camera>();

            this.StartTutor();
        }

        private void Update()
        {
            if (!this._isGameComplete)
            {
                this.InputMetod();
            }

            // Only reachable after StopTutor has cleared the flag, so the loop restarts only when
            // it has stopped and the player has been idle.
            if (!this._isGameComplete && !this._isTutorShowed)
            {
                if ((DateTime.Now - this._lastTime).TotalSeconds > 5f)
                {
                    this.StartTutor();
                }
            }
        }

        private void MouseInput()
        {
            if (Input.GetMouseButton(0))
            {
                // A new press measures from where it starts, as a new touch does.
                if (Input.GetMouseButtonDown(0))
                {
                    this._lastTouchPos = this._camera.ScreenToWorldPoint(Input.mousePosition);
                }

                this._currentTouchPos = this._camera.ScreenToWorldPoint(Input.mousePosition);

                this.RotateLamp(this._currentTouchPos);
            }
        }

        private void TouchInput()
        {
            if (Input.touchCount > 0)
            {
                // Only the touch with fingerId 0 is tracked.
                if (Input.GetTouch(0).fingerId == 0)
                {
                    // A new drag measures from where it starts, not from the last one's release.
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        this._lastTouchPos = this._camera.ScreenToWorldPoint(Input.GetTouch(0).position);
                    }

                    // Only Moved samples rotate; Stationary and Ended phases do nothing.
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        this._currentTouchPos = this._camera.ScreenToWorldPoint(Input.GetTouch(0).position);

                        this.RotateLamp(this._currentTouchPos);
                    }
                }
            }
        }

        private void RotateLamp(Vector3 castPoint)        
        {
            // The hit test and the delta both use the _currentTouchPos field.
            if (this.CheckLamp(this._currentTouchPos))
            {
                // Leftward or zero movement is ignored. The position is still updated below, so a
                // later rightward move counts only from there.
                if (this._lastTouchPos.x < this._currentTouchPos.x)
                {
                    var dx = this._currentTouchPos.x - this._lastTouchPos.x;

                    // Subtracting turns the lamp clockwise: a dx of 0.1 takes 3.125 degrees off
                    // the current z angle.
                    this._lamp.rotation = Quaternion.Euler(new Vector3(0f, 0f, this._lamp.rotation.eulerAngles.z - dx * this._rotateKoef));

                    this._currentDistance += dx;

                    // Once the sum reaches 23.04, the game completes and Update stops calling
                    // input.
                    if (this._currentDistance >= this._targetDistance)
                    {
                        this.CompleteGame();
                    }

                    this.StopTutor();
                }
            }

            // Updated even when the touch is off the lamp, so movement made off the lamp is never
            // added later.
            this._lastTouchPos = this._currentTouchPos;
            this._lastTime = DateTime.Now;
        }

        private bool CheckLamp(Vector3 castPoint)
        {
            // The ray starts at z = -200 and goes 1000 units along +z, so only colliders between z
            // = -200 and 800 can be hit.
            var ray = new Vector3(castPoint.x, castPoint.y, -200f);

            RaycastHit hit;

            if (Physics.Raycast(ray, Vector3.forward, out hit, 1000f, this._raycastLayerMask.value))
            {
                // Only the first collider hit is checked, so any other collider in front of the
                // lamp on the masked layers blocks it.
                if (hit.collider.tag == "GameLevel1MiniGameLamp")
                {
                    return true;
                }
            }

            return false;
        }

        private void CompleteGame()
        {
            this._isGameComplete = true;

            GamePopupsManager.Close(PopupId.GameLevel1MiniGameLamp);
        }

        private void StartTutor()
        {
            this.StartCoroutine(this.TutorAnim());

            // Safe to set after starting the coroutine, because the coroutine first waits a second
            // before reading the flag.
            this._isTutorShowed = true;
        }

        private void StopTutor()
        {
            this._isTutorShowed = false;
        }

        /// <summary>
        /// One pass waits 2.6 seconds in total. At the end it starts another pass only if the flag
        /// is still set, so StopTutor ends the loop after the current pass rather than at once.
        /// </summary>
        private IEnumerator TutorAnim()
        {
            yield return new WaitForSeconds(1f);

            this._tutorHand.transform.position = this._handStartWp.position;

            this._tutorHand.ShowFromAlpha(0.2f, null);
            this._tutorArrow.ShowFromAlpha(0.2f, null);

            yield return new WaitForSeconds(0.2f);

            LeanTween.scale(_tutorHand.gameObject, new Vector3(0.8f, 0.8f, 1f), 0.3f);

            yield return new WaitForSeconds(0.4f);

            LeanTween.move(this._tutorHand.gameObject, this._handEndWp.position, 0.5f);

            this._tutorArrow.HideToAlpha(0.5f, null);

            yield return new WaitForSeconds(0.6f);

            LeanTween.scale(_tutorHand.gameObject, new Vector3(1f, 1f, 1f), 0.3f);

            yield return new WaitForSeconds(0.4f);

            this._tutorHand.HideToAlpha(0.2f, null);

            if (this._isTutorShowed)
            {
                this.StartCoroutine(this.TutorAnim());
            }
        }
    }
}
