/*
 * Base class for the buttons on a level preview card. It listens to the preview's state broadcasts
 * and to the level scroll. A tap becomes one of three outcomes: StartLevel when active,
 * ButtonUnactive when not, or nothing when the press turned into a scroll. Subclasses decide the
 * look and behaviour for each GameLevelState through RefreshState and the optional
 * LevelPresentation coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.Comics;
using Com.Scenes;
using Com.Game.Serialization;


namespace Com.MenuChooseLevel
{
    public class LevelPreviewBaseButton : LevelChangerButton
    {
        [SerializeField]
        protected MenuChooseLevelPreview _levelPreview;

        /// <summary>
        /// Scroll position of the owning preview, copied in Awake. It is stored as the scroll's
        /// cached position before a level starts, so the chooser reopens on this card.
        /// </summary>
        int _pos;
        /// <summary>
        /// Cleared on each press and set by OnScroll(true), so ButtonAction ignores a press that
        /// turned into a drag.
        /// </summary>
        private bool _isScrollActive;
        private bool _isActive = true;
        private List<Renderer> _renderers = new List<Renderer>();

        #region MonoBehaviour

        protected override void OnEnable()
        {
            base.OnEnable();
            MenuChooseLevelScroll.OnScroll += EnableButton;
            _levelPreview.OnPreviewChangeState += RefreshButtonState;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MenuChooseLevelScroll.OnScroll -= EnableButton;
            _levelPreview.OnPreviewChangeState -= RefreshButtonState;
        }

        protected override void Awake()
        {
            base.Awake();
            _pos = _levelPreview.LevelPosId;
            _renderers = GetComponentsInChildren<Renderer>().ToList();
        }

        #endregion

        protected override void ButtonPressed()
        {
            _isScrollActive = false;

        }

        protected override void ButtonAction()
        {
            if (_isScrollActive) return;

            if (_isActive)
            {
                MenuChooseLevelScroll.CachedPos = _pos;
                StartLevel();
            }
            else
            {
                ButtonUnactive();
            }
        }

        protected void SetState(bool state)
        {
            _isActive = state;
            // Shows or hides every child renderer together with the active flag; the subclasses
            // toggle the collider themselves.
            _renderers.ForEach(a => a.enabled = state);
        }

        private void EnableButton(bool state)
        {
            // OnScroll(false) at scroll end is ignored, so the flag stays set until the next press
            // clears it.
            if (state)
            {
                _isScrollActive = state;
            }
        }

        protected void StartPulsAnim(float scale)
        {
            LeanTween.scale(gameObject, new Vector3(scale, scale, 1), 2).setLoopType(LeanTweenType.pingPong);
        }

        #region LevelPreviewMethods

        private void RefreshButtonState(GameLevelState levelState, bool isLevelPresentation)
        {
            // During a reward presentation the button is first laid out as for Continue, then the
            // subclass coroutine animates it to its final look.
            if (isLevelPresentation)
            {
                RefreshState(GameLevelState.Continue);
                StartCoroutine(LevelPresentation());
            }
            else
            {
                RefreshState(levelState);
            }
        }

        protected virtual void ButtonUnactive()
        {}

        protected virtual void StartLevel()
        {}

        protected virtual void RefreshState(GameLevelState levelState)
        {}

        protected virtual IEnumerator LevelPresentation()
        {
            yield break;
        }

        #endregion LevelPreviewMethods

    }
}
