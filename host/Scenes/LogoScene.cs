// Builder of the Logo scene: the logo steps (LogoInit) with its sprites, animator and pixel
// animation, the level changer with its doors, and the services kept from the start (statistics, voting, store, ads, sound).
using Com;
using Com.Logo;
using Com.Services.Statistics;
using Com.Services.Statistics.Modules;
using Com.Services.Voting;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Host.Build;

namespace Host.Scenes
{
    public static class LogoScene
    {
        public static void Register()
        {
            Engine.RegisterScene("Logo", Create);
        }

        /// <summary>The statistics, store, ads and sound the game keeps from its start on; a start in another scene (a test's) has them too.</summary>
        public static void Services()
        {
            var service = Obj("StatisticService");
            Add<StatisticService>(service, ("componentAnalitycs", service.AddComponent<GoogleAnalyticsV4>()));
            var controller = Obj("StatisticController");
            controller.AddComponent<StatisticController>();
            Add<InAppTrackingStatistic>(controller, ("_eventCategory", "InApp"), ("_eventActionPrefix", "Purchase_"), ("_eventLabel", "Store"));
            StorePopups.Services();
            Obj("SoundItemManager").AddComponent<SoundItemManager>();
        }

        private static void Create()
        {
            Camera();
            Services();
            Obj("VotingManager").AddComponent<VotingManager>();
            var changer = Obj("LevelChanger");
            Add<LevelChanger>(changer,
                ("_leftDoor", Obj("LeftDoor", changer.transform, -10).transform),
                ("_rightDoor", Obj("RightDoor", changer.transform, 10).transform));

            var logo = Obj("Logo");
            var pixels = Obj("Pixels", logo.transform);
            var toy = Obj("Toy", logo.transform);
            Add<LogoInit>(logo,
                ("_ralvomexLogo", Sprites("RalvomexLogo", logo.transform, 2)),
                ("_animator", toy.AddComponent<Animator>()),
                ("_pixelsAnimator", Add<CytanexPixelsAnimation>(pixels, ("_pixels", Sprites("Pixel", pixels.transform, 4)))));
        }
    }
}
