/*
 * Shows the scheme sprites only when the saved condition is 1; condition 0 or any other value
 * hides them, applied after the scene load ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1AddObjectScheme : AbstractAddObject
    {
        [SerializeField] private List<tk2dSprite> _sprites = new List<tk2dSprite>();
        
        protected override void LoadObjectCondition()
        {
            switch (_condition)
            {
                default:
                    _sprites.ForEach(a => a.SetAlpha(0));
                    break;
                case 1:
                    _sprites.ForEach(a => a.SetAlpha(1));
                    break;
            }
        }
    }
}
