/*
 * Handles the disk being placed in the DVD player. EnterState sets _completeDvdState to Complete
 * after a one-frame yield. ExitState fades in the disk sprite, waits 0.2 seconds and slides _DVD
 * to local X -2.2 over one second. LoadActive puts _DVD at local X -4.93, the same X that
 * GameLevel3OpenDVD moves it to.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3DiskPlaced : UsePanelPartQuestObject
    {
        /// <summary>
        /// The DVD.
        /// </summary>
        [SerializeField]
        GameObject _DVD;
        /// <summary>
        /// The disk.
        /// </summary>
        [SerializeField]
        tk2dSprite _disk;
        /// <summary>
        /// The complete DVD state.
        /// </summary>
        [SerializeField]
        NotUsePanelPartQuestObject _completeDvdState;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0);
            _completeDvdState.State = QuestObjectState.Complete;
        }

        protected override IEnumerator ExitState()
        {
            _disk.ShowFromAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            LeanTween.moveLocalX(_DVD, -2.2f, 1f);
        }

        protected override void LoadActive()
        {
            _DVD.transform.localPosition = new Vector3(-4.93f, _DVD.transform.localPosition.y, _DVD.transform.localPosition.z);
        }
    }
}
