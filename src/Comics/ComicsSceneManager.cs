/*
 * Awake hides every page of every comics, so only the page being played is ever visible. Start
 * then plays the comics set in the static field before this scene loads. A comics with no entry in
 * _comics is marked shown at once, and the next level load waits until LevelChanger no longer
 * reports a load in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Comics
{
	[Serializable]
	public class ComicsPages
	{
		public ComicsType Comics;
		public List<GameObject> Pages = new List<GameObject>();
	}

	/// <summary>
	/// The comics scene: shows the pages of Comics one after another (a tap turns the page), marks
	/// the comics shown, then loads LevelToLoadOnComicsEnd.
	/// </summary>
	public class ComicsSceneManager : MonoBehaviour
	{
		public static ComicsType Comics;
		public static LevelId LevelToLoadOnComicsEnd = LevelId.MenuChooseLevel;

		[SerializeField]
		private List<ComicsPages> _comics = new List<ComicsPages>();
		[SerializeField]
		private float _pageTime = 4f;

		private void Awake()
		{
			_comics.ForEach(a => a.Pages.ForEach(b => b.SetActive(false)));
		}

		private IEnumerator Start()
		{
			var comics = _comics.FirstOrDefault(a => a.Comics == Comics);
			if (comics != null)
			{
				foreach (var page in comics.Pages)
				{
					page.SetActive(true);
					// Waiting one frame keeps the tap that closed the previous page from closing
					// this one too, since GetMouseButtonDown stays true for the whole frame.
					yield return null;
					for (float time = 0f; time < _pageTime && !Input.GetMouseButtonDown(0); time += Time.deltaTime)
					{
						yield return null;
					}
					page.SetActive(false);
				}
			}
			ComicsDictionary.GetComicsDataByType(Comics).IsShowed = true;
			while (SingletonMonoBehaviour<LevelChanger>.Instance.IsLoading)
			{
				yield return null;
			}
			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelToLoadOnComicsEnd, true, false);
		}
	}
}
