using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// The hint star: it fades in over the hinted object and out again.
	/// </summary>
	public class BaseTipsController : MonoBehaviour
	{
		private const float StarFadeTime = 0.3f;

		[SerializeField]
		private tk2dSprite _star;

		protected bool _isAnyStarShowed;

		private void Start()
		{
			_star.SetAlpha(0f);
		}

		protected void ShowStar(Transform target)
		{
			_isAnyStarShowed = true;
			_star.transform.position = new Vector3(target.position.x, target.position.y, _star.transform.position.z);
			_star.ShowFromAlpha(StarFadeTime);
		}

		protected void HideStar()
		{
			if (_isAnyStarShowed)
			{
				_isAnyStarShowed = false;
				_star.HideToAlpha(StarFadeTime);
			}
		}
	}
}
