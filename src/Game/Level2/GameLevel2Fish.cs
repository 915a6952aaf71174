/*
 * Keeps a fish drifting: Start launches a coroutine that tweens the fish to a random point on a
 * circle of radius _raduis. When that move's time is up, the coroutine starts itself again.
 */
namespace Com.Game.Level2
{
    using System.Collections;
    using System.Collections.Generic;
    using Com.Game.Quest;
    using UnityEngine;

    /// <summary>
    /// Game level 2 fish.
    /// </summary>
    public class GameLevel2Fish : MonoBehaviour
    {
        [SerializeField]
        private GameObject _fish = null;
        [SerializeField]
        private float _raduis = 0.2f;

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            this.StartCoroutine(this.MoveToNewPos());
        }

        /// <summary>
        /// Moves to new position.
        /// </summary>
        /// <returns>Ienumerator.</returns>
        private IEnumerator MoveToNewPos()
        {
            
            var coordX = Random.Range(-this._raduis, this._raduis);
            // coordY completes the circle: with radius 0.2 and coordX 0.12, sqrt(0.04 - 0.0144) =
            // 0.16, multiplied by -1 or 1 taken from the list.
            var coordY = Mathf.Sqrt(Mathf.Pow(this._raduis, 2) - Mathf.Pow(coordX, 2)) * new List<int> { -1, 1 }.GetRandomItem();
            var time = Random.Range(2f, 3f);

            LeanTween.moveLocal(this._fish, new Vector3(coordX, coordY, 0), time);

            // Waits for the same time the tween uses, so each new move begins as the previous one
            // ends.
            yield return new WaitForSeconds(time);
            this.StartCoroutine(this.MoveToNewPos());
        }

    }
}
