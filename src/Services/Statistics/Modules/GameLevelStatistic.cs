/*
 * Measures real time between completed quest objects in a scene. A repeating timer adds elapsed
 * real time to a counter; each completion whose object name passes the ignore list is logged as a
 * timing in milliseconds, with the scene name as timing name and the object name as label, and the
 * counter is then reset. Ignored completions leave the counter running.
 */
using System;
using Com.Game;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Com.Services.Statistics.Modules
{
    /// <summary>
    /// Calculate time from last custom QuestObject union event.
    /// </summary>
    /// @attention Change <see cref="GameLevelStatistic._ignoreList"/> for skip some events.
    /// QuestObject name - container object.
    public class GameLevelStatistic : MonoBehaviour
    {
        private const string CATEGORY_NAME = "Quest Objects Action";

        private float _timeSinceLastAction;
        private float _tempTime;

        /// <summary>
        /// Matched as case-sensitive substrings of the object name, so names such as "group_2" or
        /// "sequenceA" are skipped too.
        /// </summary>
        List<string> _ignoreList = new List<string>() { "group", "sequence", "groop" };

        void Start()
        {
            _timeSinceLastAction = 0;
            _tempTime = Time.realtimeSinceStartup;
            // The repeat interval is the frame time at the moment Start runs.
            InvokeRepeating("TimerTick", 0.0F, Time.deltaTime);
        }

        private void OnEnable()
        {
            AbstractQuestObject.OnComplete += OnCompleteQuestObjectHandler;
        }

        private void OnDisable()
        {
            AbstractQuestObject.OnComplete -= OnCompleteQuestObjectHandler;
        }

        private void OnCompleteQuestObjectHandler(AbstractQuestObject obj)
        {
            string contName = obj.name;
            if (IsInIgnoreList(contName))
                return;

            StatisticController.Instance.LogTiming(CATEGORY_NAME, GetEventTime(), SceneManager.GetActiveScene().name, contName);
            _timeSinceLastAction = 0;
        }

        private bool IsInIgnoreList(string name)
        {
            bool result = false;

            foreach (string ignoreStr in _ignoreList)
            {
                result = name.Contains(ignoreStr);

                if(result)
                    break;
            }

            return result;
        }

        private long GetEventTime()
        {
            // For example 2.5 seconds becomes 2500 milliseconds; any fraction below a millisecond
            // is cut off by the cast.
            return (long)TimeSpan.FromSeconds(_timeSinceLastAction).TotalMilliseconds;
        }

        private void TimerTick()
        {
            // Uses realtimeSinceStartup, so changes of Time.timeScale do not affect the
            // measurement.
            float tempTime = Time.realtimeSinceStartup - _tempTime;
            _tempTime = Time.realtimeSinceStartup;
            _timeSinceLastAction += tempTime;
        }

        [ContextMenu("print")]
        private void PrintTiming()
        {
            Debug.LogFormat("time since last action in seconds:{0} milliseconds:{1}",_timeSinceLastAction.ToString(), TimeSpan.FromSeconds(_timeSinceLastAction).TotalMilliseconds);
        }
    }
}
