/*
 * Button that closes the game win popup through its assigned manager when pressed.
 */
namespace Com.Game
{
    public class GameCompletePopupClose : AbstractButton
    {
        [UnityEngine.SerializeField]
        private GameWinPopupManager _manager;

        protected override void ButtonAction()
        {
            _manager.ClosePopup();
        }
    }
}
