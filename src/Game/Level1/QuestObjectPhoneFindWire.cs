using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit and on loading a completed state, enables the renderer of every listed sprite, so
    /// both paths show the same result.
    /// </summary>
    public class QuestObjectPhoneFindWire : UsePanelPartQuestObject
    {
        [SerializeField]
        private List<tk2dSprite> _sprites = null;

        protected override IEnumerator ExitState()
        {
            this._sprites.ForEach((a) =>
            {
                a.GetComponent<Renderer>().enabled = true;
            });

            yield return new WaitForSeconds(0f);
        }

        protected override void LoadComplete()
        {
            this._sprites.ForEach((a) =>
            {
                a.GetComponent<Renderer>().enabled = true;
            });
        }
    }
}
