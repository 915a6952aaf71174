/*
 * One scrollable drum of the combination lock. A press records the start x. While pressed, Update
 * moves the container by the clamped frame delta. Release after a real drag snaps the container to
 * the nearest multiple of _elemsOffset. A tap without a drag moves it one step left. Either way,
 * OnScrollEnd is raised when the tween ends. Each frame, MoveElements recycles the end cell to the
 * opposite side when the rounded step count changes. This keeps _elems in screen order, with
 * _elems[i] at local x (i - 1 - offset) * _elemsOffset. As a result, _elems[1] is the cell at the
 * centre once the container is snapped, and GetNumber reads that cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1LockerDrumScroll : AbstractButton
    {
        /// <summary>
        /// Static, so every listener hears every drum.
        /// </summary>
        public static event Action OnScrollEnd;

        [SerializeField]
        private Transform _scrollContainer = null;

        [SerializeField]
        private List<GameLevel1LockerDrumElement> _elems = new List<GameLevel1LockerDrumElement>();

        [SerializeField]
        private float _elemsOffset = 1.5f;

        private Camera _camera = null;

        private bool _isPressed = false;

        private float _startTouchPosX = 0f;

        private float _currentTouchPosX = 0f;

        private float _prevTouchPosX = 0f;

        /// <summary>
        /// Container position in whole steps as of the last MoveElements call.
        /// </summary>
        private int _savedOffset = 0;

        private bool _isScrolled
        {
            get
            {
                // Treated as a drag when the pointer has moved more than 0.05 world units since
                // the press.
                return Mathf.Abs(this._currentTouchPosX - this._startTouchPosX) > 0.05f;
            }
        }

        public string GetNumber()
        {
            // Needs at least two elements.
            return this._elems[1].GetValue();
        }

        private void Start()
        {
            this._camera = GameObject.FindGameObjectWithTag("GamePopupsCamera").GetComponent<Camera>();

            var idx = -1;
            this._elems.ForEach((a) =>
            {
                // idx++ yields -1 first, so cells sit at -1, 0, 1, ... steps and _elems[1] starts
                // at the centre.
                a.transform.localPosition = new Vector3((idx++) * this._elemsOffset, a.transform.localPosition.y, a.transform.localPosition.z);
            });
        }

        protected override void ButtonPressed()
        {
            // Stops any running snap so the drag continues from the current position.
            LeanTween.cancel(this._scrollContainer.gameObject);

            this._isPressed = true;

            this._startTouchPosX = this._camera.ScreenToWorldPoint(Input.mousePosition).x;
            this._prevTouchPosX = this._startTouchPosX;
        }

        protected override void ButtonAction()
        {
            if (!this._isScrolled)
            {
                // Tap: from x = 0 with step 1.5, rounds to 0 and tweens to -1.5, showing the next
                // cell.
                LeanTween.moveLocalX(this._scrollContainer.gameObject, this._elemsOffset * Mathf.Round(this._scrollContainer.localPosition.x / this._elemsOffset) - this._elemsOffset, 0.3f).setOnComplete(this.EndScroll);
            }
        }

        protected override void EndDragEvent()
        {
            this._isPressed = false;

            if (this._isScrolled)
            {
                // Snap: x = 2.0 with step 1.5 gives Round(1.33) = 1, so the container tweens to
                // 1.5.
                LeanTween.moveLocalX(this._scrollContainer.gameObject, this._elemsOffset * Mathf.Round(this._scrollContainer.localPosition.x / this._elemsOffset), 0.3f).setOnComplete(this.EndScroll);
            }
        }

        private void EndScroll()
        {
            if (OnScrollEnd != null)
            {
                OnScrollEnd();
            }
        }

        private void Update()
        {
            if (this._isPressed)
            {
                this._currentTouchPosX = this._camera.ScreenToWorldPoint(Input.mousePosition).x;

                this.MoveContainer();

                this._prevTouchPosX = this._currentTouchPosX;
            }

            this.MoveElements();
        }

        private void MoveContainer()
        {
            // The 0.3 clamp keeps a drag frame below one step at the default 1.5, so the step
            // count changes by at most one per frame, which is all MoveElements handles.
            var dx = Mathf.Clamp(this._currentTouchPosX - this._prevTouchPosX, -0.3f, 0.3f);

            this._scrollContainer.position = new Vector3(this._scrollContainer.position.x + dx, this._scrollContainer.position.y, this._scrollContainer.position.z);
        }

        private void MoveElements()
        {
            var offset = (int)Mathf.Round(this._scrollContainer.localPosition.x / this._elemsOffset);

            if (offset != this._savedOffset)
            {
                if (offset > this._savedOffset)
                {
                    GameLevel1LockerDrumElement element = this._elems[this._elems.Count - 1];

                    var pos = element.transform;
                    // The last cell moves to one step left of the new leftmost slot. With offset 1
                    // it lands at -3, and the list shifts so that index 1 is the centred cell.
                    pos.localPosition = new Vector3((-1 - offset) * this._elemsOffset, pos.localPosition.y, pos.localPosition.z);

                    this._elems.Remove(element);
                    this._elems.Insert(0, element);
                }
                else
                {
                    GameLevel1LockerDrumElement element = this._elems[0];

                    var pos = element.transform;
                    // The first cell moves to the rightmost slot: with 5 cells and offset -1 it
                    // lands at (5 - 2 + 1) * step.
                    pos.localPosition = new Vector3((this._elems.Count - 2 - offset) * this._elemsOffset, pos.localPosition.y, pos.localPosition.z);

                    this._elems.Remove(element);
                    this._elems.Add(element);
                }
            }

            this._savedOffset = offset;
        }
    }
}
