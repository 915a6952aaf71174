// Builder of the GameLevel3 scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class GameLevel3Scene
    {
        public static void Register()
        {
        }
    }
}
