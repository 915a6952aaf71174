/*
 * Shows one menu tile as a list of MenuItemState entries, each holding the objects for one
 * GameLevelState. SetState turns off the previous entry's objects and turns on those of the match.
 * Button callbacks raise events that the controller subscribes to. The offer-button overloads all
 * end in ShowOfferButton(bool). ShowLockedAnimation wiggles and pulses an indicator object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.GUISystem.MenuChooseAndroid
{
    public class MenuItemView : UIView
    {
        public event Action OnBtnClickEvent;
        public event Action OnBtnRestartClickEvent;
        public event Action OnBtnBuyEvent;

        [SerializeField]
        private List<MenuItemState> _viewStates;
        [SerializeField]
        private GameObject _objToIndicate;
        [SerializeField]
        private MenuItemOfferButton _offerButton;

        private MenuItemState _activeState;

        protected override void OnCreate()
        {
            base.OnCreate();

            // Every state's objects start off, so only the entry chosen by the first SetState is
            // visible.
            foreach (var state in _viewStates)
            {
                state.DisableState();
            }
            if (_offerButton != null)
            {
                _offerButton.gameObject.SetActive(false);
            }
        }

        public void SetState(GameLevelState state)
        {
            // The first entry with a matching state wins; if none matches, the current look is
            // left as it is.
            MenuItemState stateToSet = _viewStates.Find(a => a.State == state);
            if (stateToSet != null)
            {
                // The first call has no previous entry to turn off.
                if (_activeState != null)
                {
                    _activeState.DisableState();
                }
                _activeState = stateToSet;
                _activeState.EnableState();
            }
        }

        public void ShowOfferButton(GameLevelData data)
        {
            if (_offerButton == null)
            {
                return;
            }

            // Sets the price label before the button becomes visible.
            _offerButton.SetVisual(data.PriceToUnlock);
            ShowOfferButton(true);
        }

        public void ShowOfferButton(GameLevelData data, bool isActiveAutoDisabling)
        {
            _offerButton.SetAutoDisabling(isActiveAutoDisabling);
            ShowOfferButton(data);
        }

        public void HideOfferButton(bool isActiveAutoDisabling)
        {
            _offerButton.SetAutoDisabling(isActiveAutoDisabling);
            ShowOfferButton(false);
        }

        public void ShowOfferButton(bool isActive)
        {
            if (_offerButton == null)
            {
                return;
            }

            _offerButton.gameObject.SetActive(isActive);
        }

        public void ShowLockedAnimation()
        {
            if (_objToIndicate == null)
            {
                return;
            }

            // Passing true runs the onComplete of any unfinished wiggle, which resets the
            // rotation; scale and rotation are then reset too, so repeated taps always start from
            // rest.
            LeanTween.cancel(_objToIndicate, true);
            _objToIndicate.transform.localScale = Vector3.one;
            _objToIndicate.transform.localRotation = Quaternion.identity;
            // Swings between 15 and -15 degrees in 0.1 s legs for a ping-pong count of 3, then
            // resets to upright.
            LeanTween.rotateZ(_objToIndicate, -15f, 0.1f).setFrom(15f).setLoopPingPong(3).setOnComplete(() => _objToIndicate.transform.localRotation = Quaternion.identity);
            // Grows to 1.2 times and back over 0.3 s legs with a ping-pong count of 2.
            LeanTween.scale(_objToIndicate, Vector3.one * 1.2f, 0.3f).setLoopPingPong(2);
        }

        public void OnBtnClick()
        {
            // Raises the event only when someone is subscribed.
            if (OnBtnClickEvent != null)
            {
                OnBtnClickEvent();
            }
        }

        public void OnBtnRestartClick()
        {
            if (OnBtnRestartClickEvent != null)
            {
                OnBtnRestartClickEvent();
            }
        }

        public void OnBtnBuy()
        {
            if (OnBtnBuyEvent != null)
            {
                OnBtnBuyEvent();
            }
        }
    }

    /// <summary>
    /// Serializable, so each state and its objects can be filled in through the inspector list.
    /// </summary>
    [Serializable]
    public class MenuItemState
    {
        [SerializeField]
        private GameLevelState _state;
        /// <summary>
        /// All of these objects are turned on or off together.
        /// </summary>
        public List<GameObject> StateObjects;

        public GameLevelState State { get { return _state; } }

        public void EnableState()
        {
            SetObjectsState(true);
        }

        public void DisableState()
        {
            SetObjectsState(false);
        }

        private void SetObjectsState(bool state)
        {
            foreach (var obj in StateObjects)
            {
                obj.SetActive(state);
            }
        }
    }
}
