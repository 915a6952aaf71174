/*
 * After a one-frame yield, ExitState slides _DVD to local X -4.93 over one second.
 * GameLevel3DiskPlaced.LoadActive uses this same open position.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3OpenDVD : TapQuestObject
    {
        /// <summary>
        /// The DVD.
        /// </summary>
        [SerializeField]
        GameObject _DVD;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            LeanTween.moveLocalX(_DVD, -4.93f, 1f);
        }
    }
}
