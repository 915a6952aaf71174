/*
 * Scene object that raises its action event when clicked.
 */
using UnityEngine;

namespace Com.Game
{
	public class TapSceneObject : AbstractSceneObject
	{
		public virtual void OnClick() {
			OnActionEvent();
		}
	}
}
