/*
 * Each tap reports on open aquarium tasks. OnAction looks for entries in the first label list
 * whose quest object is not Complete, then falls back to the second list. It marks this object
 * Complete only when neither list has any left.
 */
namespace Com.Game.Level2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Com.Game.Quest;
    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Game level 2 aquarium state.
    /// </summary>
    public class GameLevel2AquariumState : TapQuestObject
    {
        /// <summary>
        /// The labels.
        /// </summary>
        [SerializeField]
        private List<ReportLabel> _labels = new List<ReportLabel>();
        [SerializeField]
        private List<ReportLabel> _labels2 = new List<ReportLabel>();

        /// <summary>
        /// Called when [action].
        /// </summary>
        protected override void OnAction()
        {
            // For example, three labels with one Complete leave two, so ShowRandomAllert returns
            // true and the second list is never checked.
            var labels = this._labels.Where(a => !(a.QuestObject.State == QuestObjectState.Complete)).ToList();
            if (!this.ShowRandomAllert(labels))
            {
                labels = this._labels2.Where(a => !(a.QuestObject.State == QuestObjectState.Complete)).ToList();
                if (!this.ShowRandomAllert(labels))
                {
                    this.State = QuestObjectState.Complete;
                }
            }
        }

        private bool ShowRandomAllert(List<ReportLabel> labels)
        {
            if (labels.Count > 0)
            {
                // Random.Range with int bounds excludes the upper one, which gives an index from 0
                // to Count - 1.
                var item = UnityEngine.Random.Range(0, labels.Count);
                // Invoke finds ClearGoal by its name string, so renaming that method stops the
                // guide from being cleared.
                this.Invoke("ClearGoal", 1.5f);
                return true;
            }
            return false;
        }
        private void ClearGoal()
        {
            BaseQuestManager.ClearGiud();
        }

        /// <summary>
        /// Report label.
        /// </summary>
        [Serializable]
        private struct ReportLabel
        {
            /// <summary>
            /// The quest object.
            /// </summary>
            public AbstractQuestObject QuestObject;

            /// <summary>
            /// The quest label.
            /// </summary>
            public string QuestLabel;
        }
    }
}
