using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit, fades in the battery, then after 0.5 seconds swings both covers 75 degrees apart
    /// over one second. A second later it raises the statuette to local y 4.1 over two seconds.
    /// LoadComplete jumps straight to the same final rotations and height.
    /// </summary>
    public class QuestObjectPlacedBattery : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _leftCover = null;

        [SerializeField]
        private GameObject _rigthCover = null;

        [SerializeField]
        private GameObject _statuette = null;

        [SerializeField]
        private tk2dSprite _battery = null;

        protected override IEnumerator ExitState()
        {
            this._battery.ShowFromAlpha(0.2f, null);

            yield return new WaitForSeconds(0.5f);

            LeanTween.rotateZ(_leftCover, 75f, 1f);
            LeanTween.rotateZ(_rigthCover, -75f, 1f);

            yield return new WaitForSeconds(1f);

            LeanTween.moveLocalY(this._statuette, 4.1f, 2f);
        }

        protected override void LoadComplete()
        {
            this._battery.SetAlpha(1f);

            // These end values must match the tween targets in ExitState, or a restored save would
            // look different from a played one.
            this._leftCover.transform.localRotation   = Quaternion.Euler(new Vector3(0f, 0f, 75f));
            this._rigthCover.transform.localRotation  = Quaternion.Euler(new Vector3(0f, 0f, -75f));
            this._statuette.transform.localPosition   = new Vector3(this._statuette.transform.localPosition.x, 4.1f, this._statuette.transform.localPosition.z);
        }
    }
}
