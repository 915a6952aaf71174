/*
 * Moves the two piranha transforms under their waypoint transforms and resets their local position
 * to zero and local scale to one. ExitState does this behind a fade: it calls HideToAlpha(0.2f) on
 * every piranha sprite, waits 0.2 seconds, reparents, then calls ShowFromAlpha(0.2f). LoadComplete
 * applies the same placement at once, with no fades.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2FishFooding : UsePanelPartQuestObject
    {
        /// <summary>
        /// Piranha transform.
        /// </summary>
        [SerializeField]
        Transform _piranha1;
        /// <summary>
        /// Piranha waypoint.
        /// </summary>
        [SerializeField]
        Transform _piranha1Wp;
        /// <summary>
        /// Piranha 2 transform.
        /// </summary>
        [SerializeField]
        Transform _piranha2;
        /// <summary>
        /// Piranha2 waypoint.
        /// </summary>
        [SerializeField]
        Transform _piranha2Wp;
        /// <summary>
        /// The piranhas sprites.
        /// </summary>
        [SerializeField]
        List<tk2dSprite> _piranhasSprites = new List<tk2dSprite>();

        protected override IEnumerator ExitState()
        {
            // A zero-second wait still yields, so the fade starts on a later frame than the call
            // that started the coroutine.
            yield return new WaitForSeconds(0);
            _piranhasSprites.ForEach(a => a.HideToAlpha(0.2f));
            // The reparenting waits 0.2 seconds so the jump to the waypoints comes after the hide
            // call has had that time to run.
            yield return new WaitForSeconds(0.2f);
            // Setting parent keeps the world position, so localPosition and localScale are reset
            // right after to snap each piranha onto its waypoint at unit scale.
            _piranha1.parent = _piranha1Wp;
            _piranha1.localPosition = Vector3.zero;
            _piranha1.localScale = Vector3.one;
            _piranha2.parent = _piranha2Wp;
            _piranha2.localPosition = Vector3.zero;
            _piranha2.localScale = Vector3.one;
            _piranhasSprites.ForEach(a => a.ShowFromAlpha(0.2f));
        }

        protected override void LoadComplete()
        {
            // This is the same placement as ExitState, with no fade.
            _piranha1.parent = _piranha1Wp;
            _piranha1.localPosition = Vector3.zero;
            _piranha1.localScale = Vector3.one;
            _piranha2.parent = _piranha2Wp;
            _piranha2.localPosition = Vector3.zero;
            _piranha2.localScale = Vector3.one;
        }
    }
}
