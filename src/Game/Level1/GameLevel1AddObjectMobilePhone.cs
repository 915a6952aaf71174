/*
 * Shows or hides the phone sprites from the saved condition and, when shown, sets the phone's
 * state step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1AddObjectMobilePhone : AbstractAddObject
    {
        [SerializeField] private List<tk2dSprite> _sprites = new List<tk2dSprite>();
        
        [SerializeField]
        private QuestObjectMobilePhoneState _phoneState;

        protected override void LoadObjectCondition()
        {
            switch (_condition)
            {
                // Condition 0 or any unlisted value only hides the sprites and leaves the phone
                // state as it was; 1 and 2 store Step1 or Step2 as an int.
                default:
                    _sprites.ForEach(a => a.SetAlpha(0));
                    break;
                case 1:
                    _phoneState.State = (int) PhoneState.Step1;
                    _sprites.ForEach(a => a.SetAlpha(1));
                    break;
                case 2:
                    _phoneState.State = (int)PhoneState.Step2;
                    _sprites.ForEach(a => a.SetAlpha(1));
                    break;
            }
        }
    }
}
