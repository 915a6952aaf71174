/*
 * Shows the price button over a menu tile. While auto-disabling is on, every frame with a touch
 * casts a ray from the main camera through the first touch, and the button hides itself when the
 * ray hits nothing or some other object. MenuItemView turns auto-disabling on or off.
 */
using UnityEngine;

namespace Com.GUISystem.MenuChooseAndroid
{
    public class MenuItemOfferButton : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh _priceLabel;

        /// <summary>
        /// On by default, so a freshly shown button closes on an outside touch unless a view call
        /// turns this off.
        /// </summary>
        private bool _autoDisabling = true;

        public bool AutoDisabling { get { return _autoDisabling; } }

        public void SetVisual(int price)
        {
            _priceLabel.text = price.ToString();
        }

        private void LateUpdate()
        {
            if (!AutoDisabling)
            {
                return;
            }

            // This fires on every frame a touch is held, not just when it begins; only touch input
            // is read, so mouse clicks do not count.
            if (IsTouched())
            {
                Vector3 clickPos = GetClickPos();
                Ray ray = Camera.main.ScreenPointToRay(clickPos);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // Compares the object that owns the hit collider, so a hit on a collider
                    // belonging to a child counts as a miss and hides the button.
                    if (hit.collider.gameObject.GetInstanceID() != gameObject.GetInstanceID())
                    {
                        gameObject.SetActive(false);
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }

        public void SetAutoDisabling(bool isActive)
        {
            _autoDisabling = isActive;
        }

        private bool IsTouched()
        {
            if (Input.touchCount > 0)
            {
                return true;
            }

            return false;
        }

        private Vector3 GetClickPos()
        {
            return Input.GetTouch(0).position;
        }
    }
}
