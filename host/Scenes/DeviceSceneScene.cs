// Builder of the DeviceScene scene.
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class DeviceSceneScene
    {
        public static void Register()
        {
        }
    }
}
