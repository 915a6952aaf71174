/*
 * Button that sends one analytics event built from four Inspector fields through
 * StatisticController when pressed; the int value is widened to the long parameter.
 */
using UnityEngine;

namespace Com.Services.Statistics.Modules.Buttons
{
    public class SendStatisticButton : AbstractButton
    {
        [SerializeField] private string CategoryName;
        [SerializeField] private string EventAction;
        [SerializeField] private string EventLabel;
        [SerializeField] private int EventValue;

        protected override void ButtonAction()
        {
            StatisticController.Instance.LogEvent(CategoryName, EventAction, EventLabel, EventValue);
        }
    }
}
