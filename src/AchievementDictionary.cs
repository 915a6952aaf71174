/*
 * Holds one static list of achievements and counts actions toward them; the counts and the
 * collected flags live in PlayerPrefs through BaseAchievement. AchiveAction looks up the entry,
 * skips it once it is ready, and otherwise adds one action, raising the static event on the action
 * that crosses the threshold. UnlockAllAchievements fills every unready entry and raises the event
 * for each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Achivements;
using UnityEngine;

namespace Com
{
	/// <summary>
	/// Every achievement with the actions it needs and its reward in screws.
	/// </summary>
	public class AchievementDictionary
	{
		public static event Action<BaseAchievement> OnAchievementReadyToRieceved;

		/// <summary>
		/// Each entry takes its id, the actions needed and the reward in screws; FixikRank2, for
		/// example, needs 15 actions and pays 200.
		/// </summary>
		private static readonly List<BaseAchievement> _achievements = new List<BaseAchievement>()
		{
			new BaseAchievement(AchievementId.ReactorConnected, 1, 500),
			new BaseAchievement(AchievementId.GameLevel1Complete, 1, 300),
			new BaseAchievement(AchievementId.GameLevel2Complete, 1, 300),
			new BaseAchievement(AchievementId.GameLevel3Complete, 1, 300),
			new BaseAchievement(AchievementId.GameLevelSpeedRun, 1, 500),
			new BaseAchievement(AchievementId.FixikRank1, 5, 100),
			new BaseAchievement(AchievementId.FixikRank2, 15, 200),
			new BaseAchievement(AchievementId.FixikRank3, 30, 300),
			new BaseAchievement(AchievementId.FixikRank4, 50, 500)
		};

		public static BaseAchievement GetAchivement(AchievementId id)
		{
			// Yields null when no entry has the id, after the exception is logged.
			var achievement = _achievements.FirstOrDefault(a => a.Achievement == id);
			if (achievement == null)
			{
				Debug.LogException(new Exception("Not found achievement for AchievementId = " + id));
			}
			return achievement;
		}

		/// <summary>
		/// Counts one action; the event is raised when this action makes the achievement ready.
		/// </summary>
		public static void AchiveAction(AchievementId id)
		{
			var achievement = GetAchivement(id);
			// Once an achievement is ready, further actions neither add to its count nor raise the
			// event again.
			if (achievement == null || achievement.IsReadyToRecive)
			{
				return;
			}
			achievement.ActionsCount++;
			// For example, FixikRank1 at 4 actions goes to 5, which meets its threshold of 5, so
			// the event fires.
			if (achievement.IsReadyToRecive)
			{
				ReadyToRecive(achievement);
			}
		}

		public static bool AnyAchievementReadyToRieceved()
		{
			// An achievement counts here only while it is ready and its reward has not been
			// collected.
			return _achievements.Any(a => a.IsReadyToRecive && !a.IsRecived);
		}

		public static void UnlockAllAchievements()
		{
			_achievements.Where(a => !a.IsReadyToRecive).ToList().ForEach(a =>
			{
				a.ActionsCount = a.ActionsToComplete;
				ReadyToRecive(a);
			});
		}

		private static void ReadyToRecive(BaseAchievement achievement)
		{
			// With no subscribers the event is null and nothing is raised.
			if (OnAchievementReadyToRieceved != null)
			{
				OnAchievementReadyToRieceved(achievement);
			}
		}
	}
}
