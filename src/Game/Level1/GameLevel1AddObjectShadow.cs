/*
 * Switches a lamp, a shadow, flashlight sprites and two ray objects between three saved lighting
 * states after the scene load ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1AddObjectShadow : AbstractAddObject
    {
        [SerializeField] private List<tk2dSprite> _flashligth = new List<tk2dSprite>();
        [SerializeField] private tk2dSprite _shadow;
        [SerializeField] private GameObject _maskRay;
        [SerializeField] private GameObject _flashligthRay;
        [SerializeField] private Renderer _lampOn;
        [SerializeField] private Renderer _lampOff;

        protected override void LoadObjectCondition()
        {
            // Every branch sets all six visuals, so the result never depends on what was shown
            // before. Condition 0 or any unlisted value: lamp on, no shadow, flashlight and rays
            // hidden. Condition 1: lamp off, shadow at 0.9 alpha, flashlight visible, mask ray on.
            // Condition 2: lamp on again, shadow and flashlight hidden, only the flashlight ray
            // shown.
            switch (_condition)
            {
                default:
                    _lampOn.enabled = true;
                    _lampOff.enabled = false;
                    _shadow.SetAlpha(0);
                    _flashligth.ForEach(a => a.SetAlpha(0));
                    _maskRay.SetActive(false);
                    _flashligthRay.SetActive(false);
                    break;
                case 1:
                    _lampOn.enabled = false;
                    _lampOff.enabled = true;
                    _shadow.SetAlpha(0.9f);
                    _flashligth.ForEach(a => a.SetAlpha(1));
                    _maskRay.SetActive(true);
                    _flashligthRay.SetActive(false);
                    break;
                case 2:
                    _lampOn.enabled = true;
                    _lampOff.enabled = false;
                    _shadow.SetAlpha(0);
                    _flashligth.ForEach(a => a.SetAlpha(0));
                    _maskRay.SetActive(false);
                    _flashligthRay.SetActive(true);
                    break;
            }
        }
    }
}
