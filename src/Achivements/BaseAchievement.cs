/*
 * Describes one achievement: its id, the action threshold and the reward, with a preview path and
 * localization keys derived from the id's name. The action count and the collected flag are read
 * from and written to PlayerPrefs on every access, so any BaseAchievement instance with the same
 * id sees the same values.
 */
using UnityEngine;

namespace Com.Achivements
{
	/// <summary>
	/// An achievement earned after ActionsToComplete actions; the count and whether the reward was
	/// collected are kept in PlayerPrefs under keys built from the id.
	/// </summary>
	public class BaseAchievement
	{
		/// <summary>
		/// Keys are the id's name plus a suffix, e.g. FixikRank1_ACHIEVEMENT_ACTIONS.
		/// </summary>
		private const string ActionsCountPostfixPrefs = "_ACHIEVEMENT_ACTIONS";
		private const string IsRecivedPostfixPrefs = "_ACHIEVEMENT_IS_RECIVED";

		public AchievementId Achievement { get; private set; }
		public string PreviewResourcesPath { get; private set; }
		public string TitleLocalizationKey { get; private set; }
		public string DescriptionLocalizationKey { get; private set; }
		public int RewardOnComplete { get; private set; }
		public int ActionsToComplete { get; private set; }

		public int ActionsCount
		{
			// Reads 0 when no count has been stored yet.
			get { return PlayerPrefs.GetInt(Achievement + ActionsCountPostfixPrefs, 0); }
			set { PlayerPrefs.SetInt(Achievement + ActionsCountPostfixPrefs, value); }
		}

		public bool IsReadyToRecive
		{
			// Ready as soon as the count reaches the threshold; a count above it is also ready.
			get { return ActionsCount >= ActionsToComplete; }
		}

		public bool IsRecived
		{
			// Stored as 1 or 0, and any value other than 1 reads as not collected.
			get { return PlayerPrefs.GetInt(Achievement + IsRecivedPostfixPrefs, 0) == 1; }
			set { PlayerPrefs.SetInt(Achievement + IsRecivedPostfixPrefs, value ? 1 : 0); }
		}

		public BaseAchievement(AchievementId achievement, int actionsToComplete, int rewardOnComplete)
		{
			Achievement = achievement;
			ActionsToComplete = actionsToComplete;
			RewardOnComplete = rewardOnComplete;
			// For ReactorConnected these give GUI/Achievements/ReactorConnected and
			// Achievements.ReactorConnected.Title.
			PreviewResourcesPath = "GUI/Achievements/" + achievement;
			TitleLocalizationKey = "Achievements." + achievement + ".Title";
			DescriptionLocalizationKey = "Achievements." + achievement + ".Description";
		}
	}
}
