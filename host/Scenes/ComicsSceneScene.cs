// Builder of the ComicsScene scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class ComicsSceneScene
    {
        public static void Register()
        {
        }
    }
}
