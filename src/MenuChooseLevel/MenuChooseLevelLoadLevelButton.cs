/*
 * Comics-load button that stores its position as the chooser's cached scroll position before
 * loading, so the chooser reopens there.
 */
using Com.Comics;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class MenuChooseLevelLoadLevelButton : ComicsLoadButton
    {
        [SerializeField]
        private int _pos;

        protected override void StartLoadLevel()
        {
            MenuChooseLevelScroll.CachedPos = _pos;

            base.StartLoadLevel();
        }
    }
}
