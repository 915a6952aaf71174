/*
 * Logs a "start" analytics event for the level when this component starts, and a "complete" event
 * whenever a completed step leaves the game controller's progress at exactly 1.
 */
using System;
using Com.GameWFF;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Com.Services.Statistics.Modules
{
    public class WFFGameLevelStatistic : MonoBehaviour
    {
        void OnEnable()
        {
            BrokenWFFItem.OnCompleteStep += CheckLevelState;
        }

        void OnDisable()
        {
            BrokenWFFItem.OnCompleteStep -= CheckLevelState;
        }

        void Start()
        {
            StatisticController.Instance.LogEvent("game", "start", GetLevelName(), 0);
        }

        private void CheckLevelState()
        {
            // Exact float comparison, so progress must be precisely 1f for completion to be
            // logged.
            if (WorkForFixikGameController.Instance.Progress == 1f)
            {
                StatisticController.Instance.LogEvent("game", "complete", GetLevelName(), 0);
            }
        }

        private string GetLevelName()
        {
            var name = SceneManager.GetActiveScene().name;

            // Three levels are reported under fixed labels; any other scene keeps its scene name
            // as the label.
            switch (LevelsDictionary.GetLevelIdByName(name))
            {
                case LevelId.GameLevel1WFF:
                    {
                        name = "fixijob1";
                        break;
                    }
                case LevelId.GameLevel2WFF:
                    {
                        name = "fixijob2";
                        break;
                    }
                case LevelId.GameLevel3WFF:
                    {
                        name = "fixijob3";
                        break;
                    }
            }

            return name;
        }
    }
}
