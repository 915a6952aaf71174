namespace Com.Game.Level1
{
    /// <summary>
    /// Tapping shows the second phone popup when State is Step1 and the third when it is Step2; any
    /// other value does nothing.
    /// </summary>
    public class QuestObjectMobilePhoneState : TapQuestObject
    {
        /// <summary>
        /// Written by QuestObjectOpenPhone and QuestObjectPhoneCharging.
        /// </summary>
        public int State = 0;

        protected override void OnAction()
        {
            switch (this.State)
            {
                case (int)PhoneState.Step1:
                    GamePopupsManager.ShowGamePopup(PopupId.GameLevel1MobilePhoneState2, 0f);

                    break;

                case (int)PhoneState.Step2:
                    GamePopupsManager.ShowGamePopup(PopupId.GameLevel1MobilePhoneState3, 0f);

                    break;
            }
        }
    }
}
