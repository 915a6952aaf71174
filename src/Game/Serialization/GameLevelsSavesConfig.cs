/*
 * Keeps per-level save settings, version and difficulty, in a static list loaded once when the
 * class is first used. Loading prefers a JSON file in the cache folder and falls back to a bundled
 * text resource. Each change rewrites the whole list to the cache file, so later loads read that
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Com.Services;
using Newtonsoft.Json;
using UnityEngine;

namespace Com.Game.Serialization
{
	public class GameLevelSavesConfig
	{
		public GameLevelId GameLevelId;
		public string GameLevelName;
		public GameLevelSavesVersion SavesVersion;
		public GameLevelsDifficulty CurrentDifficulty;

		public GameLevelSavesConfig(GameLevelId gameLevel, string gameLevelName, GameLevelSavesVersion savesVersion, GameLevelsDifficulty currentDifficulty)
		{
			GameLevelId = gameLevel;
			GameLevelName = gameLevelName;
			SavesVersion = savesVersion;
			CurrentDifficulty = currentDifficulty;
		}
	}

	public static class GameLevelsSavesConfig
	{
		private const string PathToSerialize = "{0}/GameLevelsSavesVersions.txt";  
		private const string DefaultPathToSerialize = "Game/GameLevelsSavesVersions";

		private static string _pathToSerialize { get { return string.Format(PathToSerialize,FileManager.CacheFolderPath); } }

		public static readonly GameLevelSavesVersion CurrentSavesVersion = GameLevelSavesVersion.SAVES_VERSION_1;

		/// <summary>
		/// Filled by the static initializer; all lookups and saves work on this one list.
		/// </summary>
		private static List<GameLevelSavesConfig> _levelsConfig = LoadLevelsConfig();

        public static GameLevelSavesConfig GetLevelSavesConfig(GameLevelId levelId) 
		{
			// Returns the first entry with the id; a missing id logs an exception and returns
			// null.
			GameLevelSavesConfig result = _levelsConfig.FirstOrDefault(a => a.GameLevelId == levelId);

			if(result != null)
				return result;

			Debug.LogException(new Exception("Not found level saves config for LevelId = " + levelId));

			return null;
		}

		private static List<GameLevelSavesConfig> LoadLevelsConfig()
		{
			var serializedData = string.Empty;

			// Проверяем, есть ли файл сохранения
			// Если да получаем из него настройки
			if(File.Exists(_pathToSerialize))
			{
				StreamReader reader = new StreamReader(_pathToSerialize);
				serializedData = reader.ReadToEnd();
				reader.Close();
			}
			// В противном случае - из ресурсов
			else
				serializedData = (Resources.Load(DefaultPathToSerialize) as TextAsset).text;

			return JsonConvert.DeserializeObject<List<GameLevelSavesConfig>>(serializedData);
		}

		/// <summary>
		/// The version change reaches the file only when levelConfig is an entry of the loaded
		/// list, because the list is what gets serialized.
		/// </summary>
		public static void SaveRefreshLevelConfig(GameLevelSavesConfig levelConfig)
		{
			levelConfig.SavesVersion = CurrentSavesVersion;

			Save(JsonConvert.SerializeObject(_levelsConfig, Formatting.Indented));
		}

		public static void SetLevelDifficulty(GameLevelId gameLevelId, GameLevelsDifficulty difficulty)
		{
			GetLevelSavesConfig(gameLevelId).CurrentDifficulty = difficulty;
			
			Save(JsonConvert.SerializeObject(_levelsConfig, Formatting.Indented));
		}

		private static void Save(string json)
		{
			// StreamWriter creates the file or overwrites it, so each save replaces the previous
			// contents completely.
			StreamWriter writer = new StreamWriter(_pathToSerialize);
			writer.Write(json);
			writer.Close();
		}
	}
}
