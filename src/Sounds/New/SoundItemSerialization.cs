/*
 * Reads the sound list from a JSON TextAsset under Resources with Newtonsoft.Json and attaches to
 * each item the AudioClip loaded from its resources path. Each call parses the config again and
 * returns new item instances.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Sounds.New
{
    public class SoundItemSerialization
    {
        private const string ConfigResourcesPath = "Sounds/Config";

        private static List<SoundItem> LoadSoundConfig()
        {
            var sounds = new List<SoundItem>();
            var config = Resources.Load(ConfigResourcesPath) as TextAsset;
            // A missing config yields an empty list, so LoadSoundItem returns null and
            // LoadSceneSounds an empty list.
            if (config != null)
            {
                sounds = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SoundItem>>(config.text);
            }
            return sounds;
        }

        private static AudioClip LoadClipByPath(string resourcesPath)
        {
            // Null when the path does not resolve to an AudioClip.
            return Resources.Load(resourcesPath) as AudioClip;
        }

        public static SoundItem LoadSoundItem(string key)
        {
            var item = LoadSoundConfig().Where(a => a.SoundId == key).FirstOrDefault();
            if (item != null)
            {
                item.Clip = LoadClipByPath(item.ClipResourcesPath);
            }
            return item;
        }

        public static List<SoundItem> LoadSceneSounds(LevelId levelId)
        {
            // Keeps items whose Scenes list contains the given level.
            var sounds = LoadSoundConfig().Where(a => a.Scenes.FindIndex(b => b == levelId) >= 0).ToList();
            sounds.ForEach(a =>
            {
                a.Clip = LoadClipByPath(a.ClipResourcesPath);
            });
            return sounds;
        }
    }
}
