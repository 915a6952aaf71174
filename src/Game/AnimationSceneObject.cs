/*
 * Tap object that is always active and runs an overridable animation hook instead of raising
 * OnAction.
 */
using UnityEngine;

namespace Com.Game
{
	public class AnimationSceneObject : TapSceneObject
	{
		public override bool IsActive {
			get {
				return true;
			}
		}

		public override void OnClick() {
			StartAnimation();
		}

		protected virtual void StartAnimation()
		{
		}
	}
}
