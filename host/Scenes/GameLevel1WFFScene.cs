// Builder of the GameLevel1WFF scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class GameLevel1WFFScene
    {
        public static void Register()
        {
        }
    }
}
