namespace Com.Game.Level2
{
    using System.Collections;
    using Com.Game.Quest;
    using Com.Plugins.Quest;
    using UnityEngine;

    /// <summary>
    /// Game level 2 key to clocks.
    /// </summary>
    public class GameLevel2KeyToClocks : UsePanelPartQuestObject
    {
        /// <summary>
        /// The key.
        /// </summary>
        [SerializeField]
        private Transform _key = null;

        /// <summary>
        /// The key sprite.
        /// </summary>
        [SerializeField]
        private tk2dSprite _keySprite = null;

        /// <summary>
        /// The time.
        /// </summary>
        private float _time = 0.3f;

        /// <summary>
        /// The count.
        /// </summary>
        private int _count = 5;

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator ExitState()
        {
            // Key fades in for 0.2 seconds before it turns.
            this._keySprite.ShowFromAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            // Turns 360 degrees in 0.3 seconds, repeated 5 times, so 1.5 seconds in all.
            LeanTween.value(this._key.gameObject, 0f, -360f, this._time)
                .setLoopCount(this._count)
                .setOnUpdate((float angle) =>
                    {
                        this._key.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
                    });
            // Waits the full spin time before fading the key out.
            yield return new WaitForSeconds(this._time * this._count);
            this._keySprite.HideToAlpha(0.2f);
        }
    }
}
