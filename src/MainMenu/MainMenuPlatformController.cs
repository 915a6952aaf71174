/*
 * In the SetIPhoneWide hook, moves and rescales the quest and fixiki titles to fixed values and
 * scales every anchor to 1.2.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.MainMenu
{
    public class MainMenuPlatformController: AbstractPlatformController
    {
        [SerializeField]
        private List<Transform> _anchors = new List<Transform>();

        [SerializeField]
        private Transform _questTitle;
        [SerializeField]
        private Transform _fixikiTitle;

        protected override void SetIPhoneWide()
        {
            // Only x, y and scale are changed; the z value is read from the quest title's current
            // position.
            _questTitle.localPosition = new Vector3(1.1f, 1.3f, _questTitle.localPosition.z);
            _questTitle.localScale = new Vector3(1.3f, 1.3f, 1);

            _fixikiTitle.localPosition = new Vector3(-0.09f, -2.52f, _questTitle.localPosition.z);
            _fixikiTitle.localScale = new Vector3(1.1f, 1.1f, 1);

            _anchors.ForEach(a => { a.localScale = new Vector3(1.2f, 1.2f, 1); });
        }
    }
}
