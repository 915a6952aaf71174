/*
 * Level 3 TV task: on exit its screen sprites fade in over 0.2 seconds, and a loaded complete
 * state makes them fully opaque at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Com.Game.Level3
{
    public class GameLevel3TurnOnTV : UsePanelPartQuestObject
    {
        [SerializeField]
        private List<tk2dSprite> _tvScreenSprites;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            _tvScreenSprites.ForEach(a =>
                {
                    a.ShowFromAlpha(time: 0.2f);
                });
        }

        protected override void LoadComplete()
        {
            _tvScreenSprites.ForEach(a =>
                {
                    a.SetAlpha(1f);
                });
        }
    }
}
