using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Comics
{
	/// <summary>
	/// One ComicsData per comics type, shared by every level that names it.
	/// </summary>
	public class ComicsDictionary
	{
		public static event Action<ComicsType> OnComicsShowed;

		private static readonly List<ComicsData> _comics = Enum.GetValues(typeof(ComicsType)).Cast<ComicsType>().Select(a => new ComicsData(a)).ToList();

		public static ComicsData GetComicsDataByType(ComicsType comics)
		{
			return _comics.First(a => a.Comics == comics);
		}

		internal static void ComicsShowed(ComicsType comics)
		{
			if (OnComicsShowed != null)
			{
				OnComicsShowed(comics);
			}
		}
	}
}
