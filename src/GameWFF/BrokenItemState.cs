/*
 * Switches a broken item's visuals between states. Init applies the start transition instantly,
 * and Repair applies the repair transition as a 0.5 second fade. Each transition fades sprites in
 * or out and turns GameObjects on or off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
    [System.Serializable]
    public class BrokenItemState
    {
        public BrokenItemStateTransition _startCondition;
        public BrokenItemStateTransition _onRepairCondition;

        public void Init()
        {
            _startCondition.Transition(0f);
        }

        public void Repair()
        {
            _onRepairCondition.Transition(0.5f);
        }
    }

    [System.Serializable]
    public class BrokenItemStateTransition
    {
        public List<tk2dSprite> _toShow = new List<tk2dSprite>();
        public List<tk2dSprite> _toHide = new List<tk2dSprite>();
        public List<GameObject> _toActive = new List<GameObject>();
        public List<GameObject> _toUnactive = new List<GameObject>();  

        public void Transition(float time)
        {
            // A positive time fades sprites over that many seconds, while zero or a negative time
            // sets their alpha at once. Objects are activated or deactivated immediately in either
            // case.
            if (time  > 0)
            {
                _toShow.ForEach(a => a.ShowFromAlpha(time));
                _toHide.ForEach(a => a.HideToAlpha(time));
            }
            else
            {
                _toShow.ForEach(a => a.SetAlpha((1)));
                _toHide.ForEach(a => a.SetAlpha(0));
            }
            _toActive.ForEach(a => a.SetActive(true));
            _toUnactive.ForEach(a => a.SetActive(false));   
        }
    }
}
