/*
 * Puts a door and its locker into one of three saved layouts once the scene load ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1AddObjectDoor : AbstractAddObject
    {
        [SerializeField] private Transform _door;
        [SerializeField] private Animator _locker;
        [SerializeField] private List<tk2dSprite> _lockerKeySprites;

        protected override void LoadObjectCondition()
        {
            // Condition 0 or any unlisted value falls to default: door at the first offset, locker
            // Idle, key sprites opaque. Conditions 1 and 2 both open the locker and hide the keys,
            // differing only in the door's x offset.
            switch (_condition)
            {
                default:
                    _door.localPosition = new Vector3(-0.11f, 0, 0);
                    // A zero-length CrossFade jumps straight to the state with no blend.
                    _locker.CrossFade("Idle", 0);
                    _lockerKeySprites.ForEach(a => a.SetAlpha(1));
                    break;
                case 1:
                    _door.localPosition = new Vector3(-0.59f, 0, 0);
                    _locker.CrossFade("Opened", 0);
                    _lockerKeySprites.ForEach(a => a.SetAlpha(0));
                    break;
                case 2:
                    _door.localPosition = new Vector3(-6.5f, 0, 0);
                    _locker.CrossFade("Opened", 0);
                    _lockerKeySprites.ForEach(a => a.SetAlpha(0));
                    break;
            }
        }
    }
}
