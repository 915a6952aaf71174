// Builder of the Logo scene: the logo steps (LogoInit) with its sprites, animator and pixel
// animation, and the level changer with its doors.
using Com;
using Com.Logo;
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

        private static void Create()
        {
            Camera();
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
