using UnityEngine;

namespace Com.Comics
{
	/// <summary>
	/// A comics and whether it has been shown, kept in PlayerPrefs under "<ComicsType>_IS_SHOWED".
	/// </summary>
	public class ComicsData
	{
		private const string IsShowedPostfixPrefs = "_IS_SHOWED";

		public ComicsType Comics { get; private set; }

		public bool IsShowed
		{
			get { return PlayerPrefs.GetInt(Comics + IsShowedPostfixPrefs, 0) == 1; }
			set
			{
				PlayerPrefs.SetInt(Comics + IsShowedPostfixPrefs, value ? 1 : 0);
				if (value)
				{
					ComicsDictionary.ComicsShowed(Comics);
				}
			}
		}

		public ComicsData(ComicsType comics)
		{
			Comics = comics;
		}
	}
}
