/*
 * Maps popup ids to the Resources paths of their prefabs through a static list of PopupData
 * id-path pairs. GetPopupData scans the list for the first entry with the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com
{
	public class PopupData
	{
		#region Variables&properties
		public PopupId Id;
		public string ResourcesPath;
		#endregion

		#region ClassLifeCycles
		public PopupData(PopupId id, string resourcesPath)
		{
			Id = id;
			ResourcesPath = resourcesPath;
		}
		#endregion
	}


	public class PopupsDictionary
	{
		#region Variables&properties
		
		/// <summary>
		/// Each id should appear once; with a duplicate, the first entry in this list wins.
		/// </summary>
		private static List<PopupData> _popups = new List<PopupData>()
		{
            new PopupData(PopupId.CommonTips, "GUI/_CommonPopups/PopupTips"),
		    new PopupData(PopupId.CommonStore, "GUI/_CommonPopups/PopupStore"),
		    new PopupData(PopupId.CommonSettings, "GUI/_CommonPopups/PopupSettings"),
		    new PopupData(PopupId.CommonAuthors, "GUI/_CommonPopups/PopupAuthors"),
		    new PopupData(PopupId.CommonGameLevelComplete, "GUI/_CommonPopups/PopupWin"),
		    new PopupData(PopupId.CommonAnotherApps, "GUI/_CommonPopups/PopupAnotherApps"),
		    new PopupData(PopupId.CommonChooseDifficulty, "GUI/_CommonPopups/PopupChooseDifficulty"),
		    new PopupData(PopupId.CommonWffDone, "GUI/_CommonPopups/PopupWffDone"),
            new PopupData(PopupId.CommonAchievementInfo, "GUI/_CommonPopups/PopupAchievementInfo"),

		    new PopupData(PopupId.GameLevel1MobilePhoneState1, "Game/GameLevel1/_GamePopups/MobilePhoneState1"),
			new PopupData(PopupId.GameLevel1MobilePhoneState2, "Game/GameLevel1/_GamePopups/MobilePhoneState2"),
			new PopupData(PopupId.GameLevel1MobilePhoneState3, "Game/GameLevel1/_GamePopups/MobilePhoneState3"),
			new PopupData(PopupId.GameLevel1OpenCommodeDrawer, "Game/GameLevel1/_GamePopups/CommodeDrawer"),
			new PopupData(PopupId.GameLevel1MiniGameLamp, "Game/GameLevel1/_GamePopups/LightbulbToLamp"),

			new PopupData(PopupId.GameLevel3Puzzle, "Game/GameLevel3/_GamePopups/PuzzleGame"),

			new PopupData(PopupId.CommonPopupShowAds, "GUI/_CommonPopups/PopupShowAds"),

			new PopupData(PopupId.CommonPopupBuyAllAndroid, "GUI/_CommonPopups/PopupBuyAllAndroid"),
        };
		
		#endregion

		#region Public methods
	
		/// <summary>
		/// An id with no entry is reported through Debug.LogException without throwing, and null is
		/// returned, so callers must handle null.
		/// </summary>
		public static PopupData GetPopupData(PopupId id)
		{
			var popupData = _popups.FirstOrDefault(a => a.Id == id);
			if (popupData != null)
			{
				return popupData;
			}
			else
			{
				Debug.LogException(new Exception("Not found popup data for PopupId = " + id));
			}
		    return null;
		}
		
		#endregion	
	}
}
