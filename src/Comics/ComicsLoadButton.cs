using Com.Scenes;
using UnityEngine;

namespace Com.Comics
{
	/// <summary>
	/// Loads its level through the comics scene, which shows _comics first.
	/// </summary>
	public class ComicsLoadButton : LevelChangerButton
	{
		[SerializeField]
		private ComicsType _comics;

		protected override void StartLoadLevel()
		{
			ComicsSceneManager.Comics = _comics;
			ComicsSceneManager.LevelToLoadOnComicsEnd = _levelId;
			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Comics, true, false);
		}
	}
}
