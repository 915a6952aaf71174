/*
 * Turns the fan on. ExitState activates _onState, moves _fanButton to local Y -2.6 and back to
 * -2.4 over 0.2 seconds each, and then tilts _ball to Z -40 over one second. LoadComplete sets
 * _onState and the ball's -40 tilt instantly.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2SwitchOnFan : TapQuestObject
    {
        /// <summary>
        /// On state.
        /// </summary>
        [SerializeField]
        GameObject _onState;
        /// <summary>
        /// The fan button.
        /// </summary>
        [SerializeField]
        GameObject _fanButton;
        /// <summary>
        /// The ball.
        /// </summary>
        [SerializeField]
        GameObject _ball;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _onState.SetActive(true);
            LeanTween.moveLocalY(_fanButton, -2.6f, 0.2f);
            yield return new WaitForSeconds(0.2f);
            LeanTween.moveLocalY(_fanButton, -2.4f, 0.2f);
            // This one-second pause includes the 0.2-second button return, so the ball only starts
            // turning after the button is back.
            yield return new WaitForSeconds(1f);
            LeanTween.rotateZ(_ball, -40, 1f);
        }

        protected override void LoadComplete()
        {
            _onState.SetActive(true);
            _ball.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -40));
        }
    }
}
