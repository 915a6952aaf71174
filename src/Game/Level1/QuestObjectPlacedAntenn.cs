using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit, fades in the antenna over 0.5 seconds and hides the sparks. Loading a completed
    /// state only makes the antenna fully opaque.
    /// </summary>
    public class QuestObjectPlacedAntenn : UsePanelPartQuestObject
    {
        [SerializeField]
        private tk2dSprite _antenn = null;

        [SerializeField]
        private GameObject _sparks = null;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            this._antenn.ShowFromAlpha(0.5f, null);

            this._sparks.SetActive(false);
        }

        protected override void LoadComplete()
        {
            this._antenn.SetAlpha(1f);
        }
    }
}
