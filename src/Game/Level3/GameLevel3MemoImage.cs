/*
 * Plays a fruit reveal. The big fruit becomes opaque, moves into _parent at double size while the
 * world position is set to 47, and then shrinks onto the small fruit's spot. There the small fruit
 * fades in, the question mark fades out and a puff effect is spawned. The object sets its own
 * State to Complete three seconds later. LoadActive and LoadComplete skip the animation and leave
 * the fruit shown without the question mark.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3MemoImage : AbstractQuestObject
    {
        /// <summary>
        /// The fruit sprite.
        /// </summary>
        [SerializeField]
        tk2dSprite _fruitSprite;
        /// <summary>
        /// The question mark.
        /// </summary>
        [SerializeField]
        tk2dTextMesh _questionMark;
        /// <summary>
        /// The puffs animation prefab.
        /// </summary>
        [SerializeField]
        GameObject _puffsAnimPrefab;
        /// <summary>
        /// The parent.
        /// </summary>
        [SerializeField]
        Transform _parent;
        /// <summary>
        /// The big fruit.
        /// </summary>
        [SerializeField]
        GameObject _bigFruit;
        /// <summary>
        /// The big fruit sprite.
        /// </summary>
        [SerializeField]
        tk2dSprite _bigFruitSprite;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0.5f);
            _bigFruitSprite.SetAlpha(1);
            yield return new WaitForSeconds(1.3f);
            // Reparenting keeps the world position, so the local move to zero then animates the
            // fruit to _parent's origin over 0.2 seconds.
            _bigFruit.transform.parent = _parent;
            LeanTween.moveLocal(_bigFruit, Vector3.zero, 0.2f);
            LeanTween.scale(_bigFruit, new Vector3(2, 2, 1), 0.2f);
            BaseQuestManager.WorldSetPosition(47, 2f, true);
            yield return new WaitForSeconds(2f);

            // The scale to zero and the move to the small fruit run together over 0.2 seconds,
            // which the next wait matches.
            LeanTween.scale(_bigFruit, Vector3.zero, 0.2f);
            LeanTween.move(_bigFruit, _fruitSprite.transform.position, 0.2f);
            yield return new WaitForSeconds(0.2f);

            // The big fruit is hidden as it arrives, so the small sprite takes its place.
            _bigFruitSprite.HideToAlpha(0f);
            _fruitSprite.ShowFromAlpha(0.2f);
            _questionMark.HideToAlpha(0.2f);

            GameObject tmpGO = Instantiate(_puffsAnimPrefab);
            // The puffs are placed at the fruit's X and Y and offset by 0.1 on Z, so they are not
            // at the same depth as the fruit.
            tmpGO.transform.position = new Vector3(_fruitSprite.transform.position.x, _fruitSprite.transform.position.y,
            _fruitSprite.transform.position.z - 0.1f);
            yield return new WaitForSeconds(3f);
            State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            // When loaded active, the animation is not replayed. The object goes straight to
            // Complete and gets its finished look.
            State = QuestObjectState.Complete;
            LoadComplete();
        }

        protected override void LoadComplete()
        {
            _fruitSprite.SetAlpha(1);
            _questionMark.SetAlpha(0);
        }
    }
}
