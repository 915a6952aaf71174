/*
 * Combination lock check. While enabled, it listens to the static OnScrollEnd event, which is
 * raised after any drum finishes snapping. It joins each drum's current digit, in _drums order,
 * and compares the result with _codeToOpen. On a match it disables every drum's collider and
 * closes the drawer popup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1LockerController : MonoBehaviour
    {
        [SerializeField]
        private List<GameLevel1LockerDrumScroll> _drums = new List<GameLevel1LockerDrumScroll>();

        [SerializeField]
        private string _codeToOpen = "";

        private void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable means a disabled lock ignores
            // drum events and the static event holds no reference to it.
            GameLevel1LockerDrumScroll.OnScrollEnd += this.OnDrumScrollEnd;
        }

        private void OnDisable()
        {
            GameLevel1LockerDrumScroll.OnScrollEnd -= this.OnDrumScrollEnd;
        }

        private void OnDrumScrollEnd()
        {
            if (this.GetCurrentCode() == this._codeToOpen)
            {
                this._drums.ForEach((a) =>
                {
                    a.GetComponent<Collider>().enabled = false;
                });

                GamePopupsManager.Close(PopupId.GameLevel1OpenCommodeDrawer);
            }
        }

        private string GetCurrentCode()
        {
            // Drums showing "4", "7" and "1" give "471"; list order sets digit order.
            var code = string.Empty;

            this._drums.ForEach((a) =>
            {
                code += a.GetNumber();
            });

            return code;
        }
    }
}
