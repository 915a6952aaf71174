// Builder of the GameLevel1 scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class GameLevel1Scene
    {
        public static void Register()
        {
        }
    }
}
