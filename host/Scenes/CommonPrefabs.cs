// Builders shared by several scenes: the pooled sound player, the flying screws and the screws counter.
using System.Collections.Generic;
using Com;
using Com.Sounds.New;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class CommonPrefabs
    {
        public static void Register()
        {
            Engine.RegisterPrefab("Sounds/SoundItemPoolObject", () =>
            {
                var go = Obj("SoundItemPoolObject");
                Add<SoundItemPoolObject>(go, ("_audioSource", go.AddComponent<AudioSource>()));
                return go;
            });
            Engine.RegisterPrefab("GUI/CurrencyReceived", () =>
            {
                var go = Obj("CurrencyReceived");
                Add<CurrencyRecievedAnimation>(go, ("_curElements", new List<GameObject> { Sprite("Screw", go.transform).gameObject }));
                return go;
            });
        }

        /// <summary>The screws counter, tagged as the game finds it.</summary>
        public static PremiumCurrencySceneView ScrewsCounter(Transform parent, float x, float y)
        {
            var go = Obj("ScrewsCounter", parent, x, y);
            go.tag = "CurrencyVeiw";
            var bg = Obj("ScrewsBg", go.transform);
            bg.AddComponent<MeshRenderer>();
            return Add<PremiumCurrencySceneView>(go,
                ("_currencyBgs", new List<tk2dSlicedSprite> { bg.AddComponent<tk2dSlicedSprite>() }),
                ("_labels", new List<tk2dTextMesh> { Text("ScrewsLabel", go.transform) }),
                ("_screw", Sprite("ScrewIcon", go.transform).transform));
        }
    }
}
