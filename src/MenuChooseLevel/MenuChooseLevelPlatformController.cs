/*
 * In the SetIPhoneWide hook, scales every anchor to 1.2 and resets every level preview to unit
 * scale. It also moves each preview to local y = -0.3, keeping its x and z.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class MenuChooseLevelPlatformController : AbstractPlatformController
    {
        [SerializeField]
        private List<Transform> _anchors = new List<Transform>();
        [SerializeField]
        private List<Transform> _levelPreviews = new List<Transform>();

        protected override void SetIPhoneWide()
        {
            _anchors.ForEach(a => { a.localScale = new Vector3(1.2f, 1.2f, 1); });
            _levelPreviews.ForEach(a => { a.localScale = new Vector3(1, 1, 1); });
            _levelPreviews.ForEach(a => { a.localPosition = new Vector3(a.localPosition.x, -0.3f, a.localPosition.z); });
        }
    }
}
