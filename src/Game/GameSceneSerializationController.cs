using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Game.Serialization;
using Com.Services;
using Newtonsoft.Json;
using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// The saved state of the running level: quest object states, add object conditions and the
	/// inventory, kept in one JSON file per level in the cache folder.
	/// </summary>
	public class GameSceneSerializationController : MonoBehaviour
	{
		private const string PathToSerialize = "{0}/{1}.txt";

		public static event Action OnLoadEnd;

		private static GameSceneSerializationController _instance;

		/// <summary>
		/// Found in the scene or made on first use, so quest objects can subscribe in their Awake.
		/// </summary>
		public static GameSceneSerializationController Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<GameSceneSerializationController>();
					if (_instance == null)
					{
						_instance = new GameObject(typeof(GameSceneSerializationController).Name).AddComponent<GameSceneSerializationController>();
					}
				}
				return _instance;
			}
		}

		private List<AbstractQuestObject> _questObjects = new List<AbstractQuestObject>();

		private GameLevelDataLevel _levelData;

		private static string GetPath(GameLevelId levelId)
		{
			return string.Format(PathToSerialize, FileManager.CacheFolderPath, levelId);
		}

		public static void ResetLevelByID(GameLevelId levelId)
		{
			if (File.Exists(GetPath(levelId)))
			{
				File.Delete(GetPath(levelId));
			}
		}

		public void SubscriptionQuestObject(AbstractQuestObject questObject)
		{
			_questObjects.Add(questObject);
		}

		/// <summary>
		/// Reads the level's save, or starts one from the scene's states when there is none or it
		/// has an old version, then restores every subscribed quest object.
		/// </summary>
		public void Load()
		{
			var levelId = BaseQuestManager.Instance.GameLevelId;
			var config = GameLevelsSavesConfig.GetLevelSavesConfig(levelId);
			var isActualVersion = config.SavesVersion == GameLevelsSavesConfig.CurrentSavesVersion;
			var questObjects = _questObjects.Where(a => a != null).ToList();

			if (!isActualVersion)
			{
				GameLevelsSavesConfig.SaveRefreshLevelConfig(config);
			}

			if (isActualVersion && File.Exists(GetPath(levelId)))
			{
				_levelData = JsonConvert.DeserializeObject<GameLevelDataLevel>(File.ReadAllText(GetPath(levelId)));
			}
			else
			{
				_levelData = new GameLevelDataLevel(levelId, Application.loadedLevelName,
					questObjects.Select(a => new GameLevelDataQuestObject(a.Index, a.State)).ToList(),
					new List<GameLevelDataAddObject>(),
					new List<GameLevelDataInventory>());
			}

			questObjects.ForEach(a => a.OnLoadState());

			if (OnLoadEnd != null)
			{
				OnLoadEnd();
			}
		}

		public GameLevelDataQuestObject GetQuestObjectSavedData(string index)
		{
			return _levelData.QuestObjects.FirstOrDefault(a => a.Index == index);
		}

		public void SaveQuestObjectData(AbstractQuestObject questObject)
		{
			if (_levelData == null) return;

			var data = GetQuestObjectSavedData(questObject.Index);
			if (data != null)
			{
				data.State = questObject.State;
			}
			else
			{
				_levelData.QuestObjects.Add(new GameLevelDataQuestObject(questObject.Index, questObject.State));
			}
			Save();
		}

		/// <summary>
		/// An object with no saved data gets condition 0.
		/// </summary>
		public GameLevelDataAddObject GetAddObjectSavedData(string id)
		{
			var data = _levelData.AddObjects.FirstOrDefault(a => a.Id == id);
			if (data == null)
			{
				data = new GameLevelDataAddObject(id, 0);
				_levelData.AddObjects.Add(data);
			}
			return data;
		}

		public void SaveAddObjectData(AbstractAddObject addObject)
		{
			if (_levelData == null) return;

			GetAddObjectSavedData(addObject.Id).Condition = addObject.Condition;
			Save();
		}

		public IEnumerable<GameLevelDataInventory> GetInventory()
		{
			return _levelData.Inventory.ToList();
		}

		public void SaveInventory(List<GameLevelDataInventory> inventory)
		{
			if (_levelData == null) return;

			_levelData.Inventory = inventory;
			Save();
		}

		private void Save()
		{
			File.WriteAllText(GetPath(_levelData.LevelId), JsonConvert.SerializeObject(_levelData, Formatting.Indented));
		}
	}
}
