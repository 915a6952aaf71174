using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// A scene object that acts as soon as its collider is touched.
	/// </summary>
	public abstract class AbstractToucheObject : MonoBehaviour
	{
		protected virtual void ButtonPressed()
		{
		}

		private void OnMouseDown()
		{
			ButtonPressed();
		}
	}
}
