/*
 * Starts an animation by setting the StartAnim trigger on the assigned Animator; without one it
 * logs an exception naming the object and does nothing else.
 */
using System;
using UnityEngine;

namespace Com.Game.Anims
{
	public class AnimatorAnimationSceneObject : AnimationSceneObject
	{
		private const string AnimatorTrigger = "StartAnim";

		[SerializeField] private Animator _animator;

		protected override void StartAnimation()
		{		
			if(_animator != null)
				_animator.SetTrigger(AnimatorTrigger);
			else
				Debug.LogException(new Exception(string.Format("Missing animator component on {0} animation scene object",gameObject.name)));
		}
	}
}
