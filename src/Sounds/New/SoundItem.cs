/*
 * Describes one sound for JSON serialization with Newtonsoft.Json; the AudioClip itself is
 * excluded, so after loading only ClipResourcesPath remains to find it.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace Com.Sounds.New
{
    public class SoundItem
    {
        public string SoundId;
        public float Volume;
        public bool PlayOnAwake;
        public bool Loop;

        public SoundGroup Group;

        public List<LevelId> Scenes = new List<LevelId>();

        [JsonIgnore]
        public AudioClip Clip;
        public string ClipResourcesPath;

        public SoundItem()
        {
            SoundId = string.Empty;
            Volume = 1;
            PlayOnAwake = false;
            Loop = false;
            Scenes = new List<LevelId>();
        }

        /// <summary>
        /// Copies field by field; Scenes gets its own list, so changes to it do not touch the
        /// source, while Clip still refers to the same AudioClip object.
        /// </summary>
        public SoundItem(SoundItem soundItem)
        {
            SoundId = soundItem.SoundId;
            Volume = soundItem.Volume;
            PlayOnAwake = soundItem.PlayOnAwake;
            Loop = soundItem.Loop;
            Clip = soundItem.Clip;
            Group = soundItem.Group;
            ClipResourcesPath = soundItem.ClipResourcesPath;
            Scenes = new List<LevelId>();
            Scenes.AddRange(soundItem.Scenes);
        }
    }
}
