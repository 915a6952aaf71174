using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On exit, slides the door to local x -6.5 over one second and sets the door's add object to
    /// condition 2.
    /// </summary>
    public class QuestObjectOpenDoor : TapQuestObject
    {
        [SerializeField]
        private GameObject _door = null;

        [SerializeField]
        private AbstractAddObject _doorAddObject = null;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            LeanTween.moveLocalX(this._door, -6.5f, 1.0f);

            this._doorAddObject.SetCondition(2);
        }
    }
}
