/*
 * Horizontal room scroller built on a tk2d scrollable area and reached through a static Instance.
 * Awake lengthens the content by however much narrower the camera view is than the 20.48-unit
 * reference width, so narrower screens scroll further. The IsActive setter also switches the
 * underlying area on or off. WorldSetPosition turns a world x into the area's 0 to 1 value, either
 * at once or with a tween that blocks scrolling until it ends.
 */
using UnityEngine;

namespace Com.Game
{
    public class RoomScrollableArea : MonoBehaviour
    {
        public static bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
                // Uses Instance, so setting this needs a live scroller.
                Instance._scrollableArea.enabled = value;
            }
        }

        private static bool _isActive;

        public static RoomScrollableArea Instance;
    
        private const float DefaultScreenExtentsWidth = 20.48f;

        [SerializeField]
        private tk2dCamera _mainCamera;

        [SerializeField]
        private tk2dUIScrollableArea _scrollableArea;

        private static float _scrollableAreaLength
        {
            get
            {
                return Instance._scrollableArea.ContentLength;
            }
        }

        [SerializeField]
        public Transform ScrollContainer;

        [SerializeField]
        private float _scrollBorderXMin = -1.0f;
        [SerializeField]
        private float _scrollBorderXMax = 1.0f;

        private float ScrollBorderXMin
        {
            get
            {
                // The left border moves by the same width difference. Example: with the default
                // -1.0 and a view 17.78 wide, the border becomes -1.0 - 2.70 = -3.70.
                return _scrollBorderXMin - (DefaultScreenExtentsWidth - _mainCamera.ScreenExtents.width);
            }
        }

        [SerializeField]
        private float _itemBorderMoveDelta = 0.5f;

        private void Awake()
        {
            _isActive = true;
            Instance = this;
            _scrollableArea.ContentLength += (DefaultScreenExtentsWidth - _mainCamera.ScreenExtents.width);
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        public static void WorldSetPosition(float posX)
        {
            // posX is a distance along the content. With a length of 10, posX 4 gives a value of
            // 0.4, and 15 clamps to 1.
            Instance._scrollableArea.Value = Mathf.Clamp(posX / _scrollableAreaLength, 0f, 1f);
        }

        public static void WorldSetPosition(float posX, float time, bool onCompleteState)
        {
            // Scrolling stays off during the tween and is left in onCompleteState when it ends.
            IsActive = false;
            posX = Mathf.Clamp(posX, 0, _scrollableAreaLength);
            LeanTween.value(Instance.gameObject, Instance._scrollableArea.Value, Mathf.Clamp(posX / _scrollableAreaLength, 0f, 1f), time).setEase(LeanTweenType.linear).setOnUpdate((float newPos) =>
                {
                    Instance._scrollableArea.Value = newPos;
                })
                .setOnComplete(() =>
                    {
                        IsActive = onCompleteState;
                    });
        }

        public void RoomGoToNewPos(float offset)
        {
            float newPos = Mathf.Clamp(ScrollContainer.localPosition.x + offset, ScrollBorderXMin, _scrollBorderXMax);
            ScrollContainer.localPosition = new Vector3(newPos, ScrollContainer.localPosition.y, ScrollContainer.localPosition.z);
        }

        public void MoveFromItemBorder(float direction)
        {
            // Moves against the direction; with the default delta, direction 1 shifts the
            // container 0.5 left, within the borders.
            RoomGoToNewPos(-direction * _itemBorderMoveDelta);
        }
    }
}
