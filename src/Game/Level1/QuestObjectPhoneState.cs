using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// Tap quest object whose OnAction does nothing. It holds a serialized list pairing quest
    /// objects with label strings, and a helper that calls BaseQuestManager.ClearGiud.
    /// </summary>
    public class QuestObjectPhoneState : TapQuestObject
    {
        [System.Serializable]
        private struct ReportLabel
        {
            public AbstractQuestObject QuestObject;
            public string QuestLabel;
        }

        [SerializeField]
        private List<ReportLabel> _labels = new List<ReportLabel>();

        /// <summary>
        /// The empty override replaces the base tap behaviour.
        /// </summary>
        protected override void OnAction()
        {

        }

        private void ClearGoal()
        {
            BaseQuestManager.ClearGiud();
        }
    }
}
