using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// The guide's text bubble: _isShowed is true while a phrase is on screen.
	/// </summary>
	public abstract class AbstractGuid : MonoBehaviour
	{
		[SerializeField]
		protected tk2dTextMesh _guidTextMesh;

		protected bool _isShowed;

		protected void SetGuidText(string text)
		{
			_guidTextMesh.text = text;
		}

		public virtual void ShowGuidPhrase(string key)
		{
		}

		public virtual void ClearGuidPhrase()
		{
		}
	}
}
