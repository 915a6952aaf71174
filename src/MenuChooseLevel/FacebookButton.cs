/*
 * A link button that subscribes the inherited EnableButton to MenuChooseLevelScroll.OnScroll only
 * while enabled, so a disabled button is no longer called on scroll.
 */
using Com.MenuChooseLevel;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class FacebookButton : OpenURLButton
    {
        #region Unity methods

        protected override void OnEnable()
        {
            base.OnEnable();
            MenuChooseLevelScroll.OnScroll += EnableButton;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MenuChooseLevelScroll.OnScroll -= EnableButton;
        }

        #endregion
    }
}
