/*
 * Base scene object that raises OnAction when triggered and counts as active only while at least
 * one handler is subscribed.
 */
using System;
using UnityEngine;

namespace Com.Game
{
	public abstract class AbstractSceneObject : MonoBehaviour
	{
		public int Priority;
		public Transform TutorHandWp;

		public event Action OnAction;

		public virtual bool IsActive 
		{ 
			get { 
				return OnAction != null && OnAction.GetInvocationList().Length > 0;
			} 			
		}

		protected void OnActionEvent() {
			if(OnAction != null) 
				OnAction();
		}
	}
}
