namespace Com.Game.Level1
{
    /// <summary>
    /// Chooses which phone popup to open from a step number that other quest objects set.
    /// </summary>
    public class QuestObjectMobilePhoneState : TapQuestObject
    {
        public int State = 0;

        protected override void OnAction()
        {
            // Zero and other values open nothing.
            switch (this.State)
            {
                case 1:
                    GamePopupsManager.ShowGamePopup(PopupId.GameLevel1MobilePhoneState2, 0f);

                    break;

                case 2:
                    GamePopupsManager.ShowGamePopup(PopupId.GameLevel1MobilePhoneState3, 0f);

                    break;
            }
        }
    }
}
