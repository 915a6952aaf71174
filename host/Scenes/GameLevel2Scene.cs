// Builder of the GameLevel2 scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class GameLevel2Scene
    {
        public static void Register()
        {
        }
    }
}
