/*
 * Toggle container: each tap flips it between locked and unlocked, and its listed quest objects
 * are available only while it is unlocked. The Animator's IsOpened bool follows the state on taps.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Game {
	public class ContainerAnimObject : AbstractAnimationObject {
		private const string AnimatorTriggerName = "IsOpened";
		
		public enum ContainerState{
			unlocked,
			locked
		}
		
		[SerializeField]
		private List<AbstractQuestObject> _questObjects = new List<AbstractQuestObject>();
		
		[SerializeField]
		public ContainerState CurrentState = ContainerState.locked;

		private void Start () {
			IsPraiseShow = false;
			// The first refresh skips the Animator, so the container shows its starting pose
			// without animating.
			RefreshState(false);
		}
		
		protected override void OnAction () {
			switch (CurrentState) {
			case ContainerState.locked:
				CurrentState = ContainerState.unlocked;
				break;
			case ContainerState.unlocked:
				CurrentState = ContainerState.locked;
				break;
			}
			RefreshState(true);
		}
		private void RefreshState(bool isAnimatorUpdate){
			bool state = CurrentState == ContainerState.unlocked;
			_questObjects.ForEach(a=>a.IsAvailibale = state);
			if(_animator != null && isAnimatorUpdate){
				_animator.SetBool(AnimatorTriggerName, state);
			}
		}
	}
}
