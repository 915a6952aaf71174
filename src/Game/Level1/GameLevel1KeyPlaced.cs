/*
 * When this placed key's exit state runs, it yields once and then calls Action on each quest
 * object in _drawer, in list order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1KeyPlaced : UsePanelPartQuestObject
    {
        [SerializeField]
        private List<AbstractQuestObject> _drawer = new List<AbstractQuestObject>();

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            this._drawer.ForEach((a) =>
            {
                a.Action();
            });
        }
    }
}
