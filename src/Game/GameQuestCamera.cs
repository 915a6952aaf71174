/*
 * World camera for quest scenes that sends a tap to at most one tap object. Input is processed
 * only while the camera is active and not locked, and while no panel part is dragged away from the
 * panel. Input is checked only while room scrolling is on. Of all active tap objects on the hit
 * colliders, the one with the highest priority gets OnClick. When there is none, a hit on an
 * active panel-part target shows the guide's tap-usable-item fault message.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Com.Game
{
    public class GameQuestCamera : BaseGameCamera
    {
        private PanelPartState _state;

        private bool IsNotDragPanelPart
        {
            get
            {
                // Holds the last state reported by OnPanelPartDrag; only awayFromPanel blocks
                // world taps.
                return _state != PanelPartState.awayFromPanel;
            }
        }

        private void OnEnable()
        {
            BasePanelObject.OnPanelPartDrag += OnPanelPartDragHandle;
        }

        private void OnDisable()
        {
            BasePanelObject.OnPanelPartDrag -= OnPanelPartDragHandle;
        }

        private void OnPanelPartDragHandle(PanelPartState state)
        {
            _state = state;
        }

        protected override void ProcessingInput()
        {
            if(_isActive && !_isLocked && IsNotDragPanelPart)
            {
                CastInputMetod.Invoke();
            }
        }

        protected override void CheckInput()
        {
            if(RoomScrollableArea.IsActive)
            {
                CheckInputMetod.Invoke();
            }
            else
            {
                // With scrolling off, the lock flag is cleared instead of checking input.
                _isLocked = false;
            }
        }

        protected override void InputAction(List<RaycastHit> hits)
        {
            List<TapSceneObject> tapSceneObjectList = new List<TapSceneObject>();
            
            for(int i = 0; i < hits.Count; i++)
            {
                List<TapSceneObject> list = hits[i].collider.GetComponents<TapSceneObject>().Where(a => a != null && a.IsActive).ToList();

                if(list != null && list.Count > 0)
                {
                    tapSceneObjectList.AddRange(list);
                }
            }

            if(tapSceneObjectList.Count > 0)
            {
                TapSceneObject obj = tapSceneObjectList[0];

                // Only a strictly higher priority replaces the pick, so the earliest object wins a
                // tie. Example: priorities 2, 5, 5 select the first 5.
                foreach(var tsObj in tapSceneObjectList)
                {
                    if(tsObj.Priority > obj.Priority)
                    {
                        obj = tsObj;
                    }
                }

                obj.OnClick();
            }
            else
            {
                List<UsePanelPartSceneObject> usePanelPartSceneObjectList = new List<UsePanelPartSceneObject>();

                foreach(var hit in hits)
                {
                    List<UsePanelPartSceneObject> list = hit.collider.GetComponents<UsePanelPartSceneObject>().Where(a => a != null && a.IsActive).ToList();
                
                    if(list != null && list.Count > 0)
                    {
                        usePanelPartSceneObjectList.AddRange(list);
                    }
                }

                // Panel-part targets do not react to a tap, so a guide message is shown instead.
                if(usePanelPartSceneObjectList.Count > 0)
                {
                    BaseQuestManager.ShowFaultActionMessage(QuestGuidCommonPhrases.GetTapUsableItem());
                }
            }
        }
    }
}
