using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit, runs the drawer's Action if the drawer is locked, then waits 0.2 seconds. It then
    /// sets the scheme's add object to condition 1 and fades in each listed sprite.
    /// </summary>
    public class QuestObjectScheme : UsePanelPartQuestObject
    {
        [SerializeField]
        private List<tk2dSprite> _spritesToShow = new List<tk2dSprite>();

        [SerializeField]
        private AbstractAddObject _schemeAddObject;

        [SerializeField]
        private ContainerAnimObject _drawer;

        protected override IEnumerator ExitState()
        {
            // The check avoids running Action on a drawer that is no longer locked.
            if (this._drawer.CurrentState == ContainerAnimObject.ContainerState.locked)
                this._drawer.Action();

            yield return new WaitForSeconds(0.2f);

            this._schemeAddObject.SetCondition(1);

            this._spritesToShow.ForEach((a) =>
            {
                a.ShowFromAlpha(0.2f, null);
            });
        }
    }
}
