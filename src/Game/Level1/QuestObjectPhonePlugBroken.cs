using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit, fades in the repaired plug over 0.2 seconds. Loading a completed state makes it
    /// fully opaque directly.
    /// </summary>
    public class QuestObjectPhonePlugBroken : UsePanelPartQuestObject
    {
        [SerializeField]
        private tk2dSprite _repairedPlugSprite = null;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            this._repairedPlugSprite.ShowFromAlpha(0.2f, null);
        }

        protected override void LoadComplete()
        {
            this._repairedPlugSprite.SetAlpha(1f);
        }
    }
}
