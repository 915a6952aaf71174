/*
 * Scene part that the player picks up with two clicks, or with one click and a wait. The first
 * click raises the static OnStartPickUp event, flies the part to the pick-up waypoint and enlarges
 * it. The second click, or a timer two seconds later, shrinks the part and fades it toward the
 * Pomogator waypoint. After that fade it is added to the inventory, OnEndPickUp is raised and the
 * object is deactivated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game;
using UnityEngine;

namespace Com.GameWFF
{
    public class WorkForFixikScenePart : BaseWFFSceneObject
    {
        /// <summary>
        /// state1 waits for the first click and state2 is the part on show. state3 means hiding has
        /// begun, and from then on clicks are ignored.
        /// </summary>
        private enum PickUpState
        {
            state1,
            state2,
            state3
        }

        public static event Action OnStartPickUp;
        public static event Action OnEndPickUp;
        [HideInInspector]
        public WorkForFixikBreakingInnerStep BreakingInnerStep;
        private PickUpState _currentState;
        [SerializeField] private Vector3 _onPickUpSize = Vector3.one;
        [SerializeField] private float _toScreenCenterMoveTime = 0.5f;
        private List<tk2dSprite> _sprites = new List<tk2dSprite>();

        public void Init(WorkForFixikBreakingInnerStep breakingInnerStep)
        {
            var boxCollider = GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                // Enlarges the click area by 0.6 on x and y, so a 1 by 1 box becomes 1.6 by 1.6.
                boxCollider.size = boxCollider.size + new Vector3(0.6f, 0.6f, 0);
            }
            BreakingInnerStep = breakingInnerStep;
            _sprites = GetComponentsInChildren<tk2dSprite>().ToList();
        }

        protected override void OnClick()
        {
            switch (_currentState)
            {
                case PickUpState.state1:
                    SoundItemManager.PlaySound(QuestGuidCommonPhrases.GetPraisePickUp(), "guide");
                    // Clears the step's scene object reference as the part leaves the scene.
                    BreakingInnerStep.SceneGO = null;
                    if (OnStartPickUp != null)
                    {
                        OnStartPickUp();
                    }
                    GoToCenterScreen();
                    _currentState = PickUpState.state2;
                    break;
                case PickUpState.state2:
                    Hide();
                    _currentState = PickUpState.state3;
                    break;
                default:
                    return;
            }
        }

        private void GoToCenterScreen()
        {
            transform.parent = BaseInventoryManager<WorkForFixikInventoryController>.Instance.PickUpedObjectsWp;
            // Moves the part and each of its children to layer 8 along with the reparenting.
            GetComponentsInChildren<Transform>().ToList().ForEach(a => a.gameObject.layer = 8);
            LeanTween.move(gameObject, Vector3.zero, _toScreenCenterMoveTime);
            LeanTween.scale(gameObject, _onPickUpSize, _toScreenCenterMoveTime);
            Invoke("Hide", 2f);
        }

        private void Hide()
        {
            // This guard makes Hide run only once, whether the second click calls it or the
            // two-second Invoke still pending from GoToCenterScreen does.
            if (_currentState != PickUpState.state3)
            {
                _currentState = PickUpState.state3;
                LeanTween.move(gameObject, BaseInventoryManager<WorkForFixikInventoryController>.Instance.PomogatorWp.position, 0.3f);
                LeanTween.scale(gameObject, new Vector3(0.2f,0.2f,1), 0.3f);
                _sprites.ForEach(a => a.HideToAlpha(0.3f));
                Invoke("SetComplete", 0.3f);
            }
        }

        private void SetComplete()
        {
            BaseInventoryManager<WorkForFixikInventoryController>.Instance.AddToInventory(BreakingInnerStep);

            if (OnEndPickUp != null)
            {
                OnEndPickUp();   
            }
            gameObject.SetActive(false);
        }
    }
}
