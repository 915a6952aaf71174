// Builder of the MenuChooseLevelAndroid scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class MenuChooseLevelAndroidScene
    {
        public static void Register()
        {
        }
    }
}
