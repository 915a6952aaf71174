/*
 * Pooled touch feedback. Show places the effect at the touch point with z set to -90 and starts
 * alpha changes on both sprites. StartHide follows 0.15 s later and Hide 0.1 s after that. The
 * inner sprite's last alpha change is given ReleaseObject, which calls the pool's release
 * delegate.
 */
using UnityEngine;

namespace Com.Game
{
    public class TouchEffect : MonoBehaviour, IPoolObject
	{
		public delegate void PoolReleaseDelegat();

		[SerializeField] private tk2dSprite _innerSprite;
		[SerializeField] private tk2dSprite _outerSprite;

		private bool _isShowed;
		private PoolReleaseDelegat _releaseMethod;

		public TouchEffect SetDelegate(PoolReleaseDelegat callback)
		{
			// Only the first callback is kept; later calls leave it unchanged.
			if (_releaseMethod == null)
				_releaseMethod = callback;
			return this;
		}

		public TouchEffect Show (Vector3 showPos)
		{	
			if(!_isShowed)
			{
				_isShowed = true;

				transform.position = new Vector3(showPos.x, showPos.y, -90f);

				_innerSprite.ChangeAlpha(0.1f, _innerSprite.color.a, 0.5f);
				_outerSprite.ChangeAlpha(0.1f, _outerSprite.color.a, 0.3f);
				Invoke("StartHide", 0.15f);
			}
			return this;
		}

		private void StartHide()
		{
			Invoke("Hide", 0.1f);
			_outerSprite.ChangeAlpha(0.15f, _outerSprite.color.a, 0f);
		}

		private void Hide () {	
			if(_isShowed)
			{
				_isShowed = false;
				_innerSprite.ChangeAlpha(0.05f, _innerSprite.color.a, 0, ReleaseObject);
			}
		}

		public void ReleaseObject()
		{
			if (_releaseMethod != null)
				_releaseMethod();
		}
	}
}
