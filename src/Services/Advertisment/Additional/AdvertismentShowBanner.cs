using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Класс, инициализирующий показ баннера при загрузке сцены
/// </summary>
namespace Com.Services.Advertisment.Additional
{
    public class AdvertismentShowBanner : MonoBehaviour
    {
        //список баннеров, которые подлежат показу при входе в сцену
        [SerializeField]
        private List<AdType>	_bannersToShow;
        void Start () 
        {
            // Shows banners when the scene starts; banner types skip the ad cooldown.
            foreach (AdType banner in _bannersToShow)
            {
                AdvertismentController.Instance.Show(banner);
            }
        }
        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void OnEnable()
        {
            LevelChanger.OnDoorsClosed			+=	OnDoorsStartCloseHandler;
        }
        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void OnDisable()
        {
            LevelChanger.OnDoorsClosed			-=	OnDoorsStartCloseHandler;
        }
        /// <summary>
        /// Hide banners
        /// </summary>
        private void OnDoorsStartCloseHandler()
        {
            // Hides the same banners when the doors close for a scene change.
            foreach (AdType banner in _bannersToShow)
            {
                AdvertismentController.Instance.Hide(banner);
            }
        }
    }
}
