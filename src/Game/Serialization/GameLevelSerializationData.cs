/*
 * Plain data holders for a level's save: its id and name, quest object states keyed by a string
 * index, add-object conditions keyed by id, and inventory usage counts per item type.
 */
using System;
using System.Collections.Generic;

namespace Com.Game.Serialization
{
	/// <summary>
	/// Holds the same Id and Condition pair that an AbstractAddObject keeps.
	/// </summary>
	public class GameLevelDataAddObject
	{
		public string Id;
		public int Condition;

		public GameLevelDataAddObject(string id, int condition)
		{
			Id = id;
			Condition = condition;
		}
	}

	public class GameLevelDataInventory
	{
		public InventoryObjectType ObjectType;
		public int ObjectUsageCount;

		public GameLevelDataInventory(InventoryObjectType objectType, int objectUsageCount)
		{
			ObjectType = objectType;
			ObjectUsageCount = objectUsageCount;
		}
	}

	public class GameLevelDataLevel
	{
		public GameLevelId LevelId;
		public string LevelName;
		public List<GameLevelDataQuestObject> QuestObjects;
		public List<GameLevelDataAddObject> AddObjects;
		public List<GameLevelDataInventory> Inventory;

		/// <summary>
		/// Stores the three list references as given, so later changes to those lists show up in
		/// this object.
		/// </summary>
		public GameLevelDataLevel(GameLevelId levelId, 
			string levelName, 
			List<GameLevelDataQuestObject> questObjects, 
			List<GameLevelDataAddObject> addObjects,
			List<GameLevelDataInventory> inventory)
		{
			LevelId = levelId;
			LevelName = levelName;
			QuestObjects = questObjects;
			AddObjects = addObjects;
			Inventory = inventory;
		}
	}
		
	public class GameLevelDataQuestObject
	{
		public string Index;
		public QuestObjectState State;
	
		public GameLevelDataQuestObject(string index, QuestObjectState state)
		{
			Index = index;
			State = state;
		}
	}
}
