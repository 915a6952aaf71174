/*
 * Level 3 bolt task that moves and rotates the cover to a waypoint over 0.2 s, then spins every
 * bolt one full turn over 0.2 s. A loaded complete state places the cover at the waypoint
 * directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game;

namespace Com.Game.Level3
{
    public class GameLevel3ScrewBolts : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _cover;
        [SerializeField]
        private Transform _onCompleteCoverWp;

        [SerializeField]
        private List<Transform> _bolts;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            LeanTween.move(_cover, _onCompleteCoverWp.position, 0.2f);
            LeanTween.rotate(_cover, _onCompleteCoverWp.rotation.eulerAngles, 0.2f);

            // The bolts start turning only after the cover tween has had its 0.2 s.
            yield return new WaitForSeconds(0.2f);

            // One tween turns every bolt from its own angle by 0 to -360 degrees, so all bolts
            // end where they started.
            var startRotations = _bolts.ConvertAll(a => a.rotation);
            LeanTween.value(gameObject, 0f, -360f, 0.2f).setOnUpdate((float angle) =>
                {
                    _bolts.ForEach(a =>
                        {
                            a.rotation = startRotations[_bolts.IndexOf(a)] * Quaternion.Euler(new Vector3(0f, 0f, angle));
                        });
                });
        }

        protected override void LoadComplete()
        {
            _cover.transform.position = _onCompleteCoverWp.position;
            // Rebuilding the rotation from the waypoint's Euler angles gives the same orientation
            // as the end of the tween.
            _cover.transform.rotation = Quaternion.Euler(_onCompleteCoverWp.rotation.eulerAngles);
        }
    }
}
