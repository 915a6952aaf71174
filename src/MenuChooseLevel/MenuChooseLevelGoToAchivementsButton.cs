/*
 * A button that moves the linked scroll to position 0 when pressed.
 */
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class MenuChooseLevelGoToAchivementsButton : AbstractButton
    {
        [SerializeField]
        private SoftClosingScroll _scrollController;

        protected override void ButtonAction()
        {
            _scrollController.MoveToPos(0);
        }

    }
}
