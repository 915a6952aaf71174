using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit, fades in each listed sprite over 0.2 seconds. Loading a completed state sets them
    /// fully opaque directly, so both paths end looking the same.
    /// </summary>
    public class QuestObjectDrawer1Handle : UsePanelPartQuestObject
    {
        [SerializeField]
        private List<tk2dSprite> _spritesToShow = null;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            this._spritesToShow.ForEach((a) =>
            {
                a.ShowFromAlpha(0.2f, null);
            });
        }

        protected override void LoadComplete()
        {
            this._spritesToShow.ForEach((a) =>
            {
                a.SetAlpha(1f);
            });
        }
    }
}
