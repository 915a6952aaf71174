// Builder of the GameLevel2WFF scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class GameLevel2WFFScene
    {
        public static void Register()
        {
        }
    }
}
