// Builder of the GameLevel3WFF scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class GameLevel3WFFScene
    {
        public static void Register()
        {
        }
    }
}
