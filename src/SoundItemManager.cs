/*
 * Singleton that owns a pool of sound player objects, caches the sound items for the current
 * level, and broadcasts stop and mute events that playing objects subscribe to. Sound and music
 * on/off flags live in PlayerPrefs and default to enabled. At creation and after each level load
 * it rebuilds the pool, reloads the level's items and starts those marked PlayOnAwake. Callers
 * play sounds by key or item, stop them by key, tag or all at once, and toggle groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com
{
    public class SoundItemManager : SingletonMonoBehaviour<SoundItemManager>
    {
        public enum SoundStopType { key, tag }

        private const string SoundItemObjectPrefabPath = "Sounds/SoundItemPoolObject";

        /// <summary>
        /// Enabled is stored as 0, so a missing key, which reads as the default 0, counts as
        /// enabled.
        /// </summary>
        private const int SoundsEnabledState = 0;
        private const int SoundsDisabledState = 1;

        private const string SoundsStatePrefsName = "IS_SOUNDS_ENABLED";
        private const string MusicStatePrefsName = "IS_MUSIC_ENABLED";

        public static event Action OnStopAllSounds;
        public static event Action<SoundStopType, string> OnStopSound;
        /// <summary>
        /// Carries the group and its new state so playing objects of that group can change their
        /// volume at once.
        /// </summary>
        public static event Action<Sounds.New.SoundGroup, bool> OnChangeSoundGroupState;

        private GenericPool<Sounds.New.SoundItemPoolObject> _soundItemPool;

        private List<Sounds.New.SoundItem> _sceneSounds = new List<Sounds.New.SoundItem>();

        public static bool SoundsEnabled
        {
            set
            {
                PlayerPrefs.SetInt(SoundsStatePrefsName, value ? SoundsEnabledState : SoundsDisabledState);
                // The flag is saved first and then broadcast, so subscribers that read
                // GetSoundGroupState see the new value.
                if (OnChangeSoundGroupState != null)
                {
                    OnChangeSoundGroupState(Sounds.New.SoundGroup.sound, value);
                }
            }
            get { return PlayerPrefs.GetInt(SoundsStatePrefsName, SoundsEnabledState) == SoundsEnabledState; }
        }

        public static bool MusicEnabled
        {
            set
            {
                PlayerPrefs.SetInt(MusicStatePrefsName, value ? SoundsEnabledState : SoundsDisabledState);
                if (OnChangeSoundGroupState != null)
                {
                    OnChangeSoundGroupState(Sounds.New.SoundGroup.music, value);
                }
            }
            get { return PlayerPrefs.GetInt(MusicStatePrefsName, SoundsEnabledState) == SoundsEnabledState; }
        }

        protected override void OnCreate()
        {
            var prefab = Resources.Load(SoundItemObjectPrefabPath) as GameObject;
            _soundItemPool = new GenericPool<Sounds.New.SoundItemPoolObject>(prefab, 5, null);
            // Must follow the pool creation, because loading plays PlayOnAwake items through the
            // pool.
            _sceneSounds = LoadCurrentSceneSounds();
        }

        /// <summary>
        /// Looks the key up in the cached level items, and on a miss loads it from the config and
        /// caches it, so later calls skip the config read. A key absent from the config returns
        /// silently without invoking the callback. tagToStop becomes the tag of the playing object,
        /// which StopSound with the tag type later matches.
        /// </summary>
        public static void PlaySound(string key, string tagToStop = "", Action callback = null)
        {
            if (!IsExistsSoundItem(key))
            {
                var item = Sounds.New.SoundItemSerialization.LoadSoundItem(key);
                if (item != null)
                {
                    Instance._sceneSounds.Add(item);
                }
                else
                {
                    return;
                }
            }
            SoundItemPlay(GetSoundItem(key), tagToStop, callback);
        }

        /// <summary>
        /// Plays the given item without adding it to the cache.
        /// </summary>
        public static void PlaySound(Sounds.New.SoundItem soundItem, string tagToStop = "", Action callback = null)
        {
            SoundItemPlay(soundItem, tagToStop, callback);
        }

        private static void SoundItemPlay(Sounds.New.SoundItem soundItem, string tag, Action callback)
        {
            // Takes a pooled object for each call, and the object hands itself back through
            // ReleaseSound when it finishes or is stopped.
            Instance._soundItemPool.GetObjectFromPool().Play(soundItem, tag, callback);
        }

        public static void ReleaseSound(Sounds.New.SoundItemPoolObject soundItemObject)
        {
            // Objects the pool does not report as its own are not released.
            if (Instance._soundItemPool.IsObjectExistInPool(soundItemObject))
            {
                Instance._soundItemPool.ReleaseObject(soundItemObject);
            }
        }

        public static void StopAll()
        {
            // Only objects currently playing are subscribed, so this stops just those.
            if(OnStopAllSounds != null)
            {
                OnStopAllSounds();
            }
        }

        public static void StopSound(SoundStopType type, string value )
        {
            if (OnStopSound != null)
            {
                OnStopSound(type, value);
            }
        }

        /// <summary>
        /// Flips the stored flag through the property, which also broadcasts the change, and
        /// returns the new state. Other groups are left unchanged and report true.
        /// </summary>
        public static bool SwitchSoundGroupState(Sounds.New.SoundGroup group)
        {
            switch (group)
            {
                case Sounds.New.SoundGroup.sound:
                    SoundsEnabled = !SoundsEnabled;
                    return SoundsEnabled;
                case Sounds.New.SoundGroup.music:
                    MusicEnabled = !MusicEnabled;
                    return MusicEnabled;
                default:
                    return true;
            }
        }

        public static bool GetSoundGroupState(Sounds.New.SoundGroup group)
        {
            switch (group)
            {
                case Sounds.New.SoundGroup.sound:
                    return SoundsEnabled;
                case Sounds.New.SoundGroup.music:
                    return MusicEnabled;
                default:
                    return true;
            }
        }

        public static bool IsExistsSoundItem(string key)
        {
            // Linear search by SoundId over the cached items.
            return Instance._sceneSounds.Where(a => a.SoundId == key).Any();
        }

        private static Sounds.New.SoundItem GetSoundItem(string key)
        {
            // Returns null when no cached item has the key.
            return Instance._sceneSounds.Where(a => a.SoundId == key).FirstOrDefault();          
        }

        private List<Sounds.New.SoundItem> LoadCurrentSceneSounds()
        {
            var sceneSounds = Sounds.New.SoundItemSerialization.LoadSceneSounds(LevelsDictionary.CurrentLevel);

            // Every PlayOnAwake item for the level starts immediately, before the list is returned
            // and cached.
            sceneSounds.Where(a => a.PlayOnAwake).ToList().ForEach(a =>
            {
                PlaySound(a);
            });

            return sceneSounds;
        }

        /// <summary>
        /// Unity calls this after a level loads, and it replaces the pool and the cached item list
        /// for the new level.
        /// </summary>
        private void OnLevelWasLoaded(int i)
        {
            var prefab = Resources.Load(SoundItemObjectPrefabPath) as GameObject;
            _soundItemPool = new GenericPool<Sounds.New.SoundItemPoolObject>(prefab, 5, null);
            _sceneSounds = LoadCurrentSceneSounds();
        }
    }
}
