/*
 * Level 3 wire repair: on exit it enables a mask and fades the tape in over 0.1 s; a loaded
 * complete state only makes the tape opaque.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game.Level3
{
    public class GameLevel3RepairWire : UsePanelPartQuestObject
    {
        [SerializeField]
        private tk2dSprite _tape;

        [SerializeField]
        private GameObject _mask;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            _mask.SetActive(true);
            _tape.ShowFromAlpha(time: 0.1f);
        }

        protected override void LoadComplete()
        {
            _tape.SetAlpha(1);
        }
    }
}
