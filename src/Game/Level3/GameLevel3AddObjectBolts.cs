/*
 * Tracks bolts collected on the level as a saved condition and exposes it through a static count.
 */
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3AddObjectBolts : AbstractAddObject
	{
        /// <summary>
        /// Set to whichever instance was enabled last; BoltsCount returns -1 until one has been
        /// enabled.
        /// </summary>
        private static GameLevel3AddObjectBolts _instance;

	    [HideInInspector]
        public int BoltsPickedUpCount;

	    public static int BoltsCount
	    {
	        get
	        {
	            if (_instance != null) return _instance.Condition;

	            return -1; 
	        }
	    }

	    protected override void OnEnable()
	    {
            base.OnEnable();

	        _instance = this;

            // While this object is enabled, each OnBoltAdded event runs AddedBolt.
            GameLevel3BoltQuestObject.OnBoltAdded += AddedBolt;
	    }

	    protected override void OnDisable()
	    {
            base.OnDisable();

            GameLevel3BoltQuestObject.OnBoltAdded -= AddedBolt;
	    }

	    void AddedBolt()
	    {
	        // Each added bolt increments the condition, and the property saves it at once; the
	        // picked-up count follows, for a bolts panel that reads it later.
	        Condition++;
	        BoltsPickedUpCount++;
	    }

	    protected override void LoadObjectCondition()
	    {
            // For conditions 0 to 3 the picked-up count is the condition plus one, e.g. condition
            // 2 gives 3; any other value falls to default and gives 1.
            switch (Condition)
	        {
	            default:
	                BoltsPickedUpCount = 1;
	                break;
	            case 1:
	                BoltsPickedUpCount = 2;
	                break;
	            case 2:
                    BoltsPickedUpCount = 3;
	                break;
	            case 3:
                    BoltsPickedUpCount = 4;
	                break;
	        }

	    }
	}
}
