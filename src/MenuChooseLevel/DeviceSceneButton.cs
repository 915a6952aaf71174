/*
 * A level-changer button that fires its Animator's StartAnim trigger once at Start, and only if
 * any achievement is ready to be received.
 */
using Com.Scenes;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class DeviceSceneButton : LevelChangerButton
    {
        private const string ButtonAnimTrigger = "StartAnim";
        [SerializeField]
        private Animator _animator;

        // Use this for initialization
        private void Start ()
        {
            if (AchievementDictionary.AnyAchievementReadyToRieceved())
            {
                _animator.SetTrigger(ButtonAnimTrigger);
            }
        }
    }
}
