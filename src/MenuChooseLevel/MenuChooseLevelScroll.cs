/*
 * Level chooser scroll that remembers its position across scene loads in the static CachedPos and
 * starts there. It locks itself while a popup is shown or a reward presentation runs. It forwards
 * scroll start and end to the static OnScroll event that the preview buttons read.
 */
using System;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class MenuChooseLevelScroll : SoftClosingScroll
    {
        /// <summary>
        /// Static, so the value survives scene changes; the main menu resets it to 1.
        /// </summary>
        public static int CachedPos = 1;

        private void OnEnable()
        {
            MenuChooseLevelPreview.OnRewardPresentation += SetCachedPos;
            MenuChooseLevelPreview.OnRewardPresentationChanceState += SetScrollState;
            CommonPopupsManager.OnShow += DisableScroll;
            CommonPopupsManager.OnHide += EnableScroll;
        }

        private void OnDisable()
        {
            MenuChooseLevelPreview.OnRewardPresentation -= SetCachedPos;
            MenuChooseLevelPreview.OnRewardPresentationChanceState -= SetScrollState;
            CommonPopupsManager.OnShow -= DisableScroll;
            CommonPopupsManager.OnHide -= EnableScroll;
        }

        private void SetCachedPos(int value)
        {
            CachedPos = value;
        }

        protected override void UnitStartPos()
        {
            // Places the content at x = CachedPos × _offset, keeping y and z. For example,
            // CachedPos 2 with _offset 5 starts at x = 10.
            _scrollableObject.transform.localPosition = new Vector3(CachedPos * _offset, _scrollableObject.transform.localPosition.y, _scrollableObject.transform.localPosition.z);
            _currentID = CachedPos;
        }

        private void SetScrollState(bool state)
        {
            if (state)
            {
                DisableScroll();
                // The camera is also disabled during a reward presentation and enabled again after
                // it.
                _camera.enabled = false;
            }
            else
            {
                EnableScroll();
                _camera.enabled = true;
            }
        }

        private void DisableScroll()
        {
            IsScrollActive = false;
        }

        private void EnableScroll()
        {
            IsScrollActive = true;
        }

        protected override void OnStartScroll()
        {
            if (OnScroll != null)
            {
                OnScroll(true);
            }
        }

        protected override void OnEndScroll()
        {
            if (OnScroll != null)
            {
                OnScroll(false);
            }

        }
        public static event Action<bool> OnScroll;
    }
}
