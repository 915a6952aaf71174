/*
 * Passes each SceneSound configured in the Inspector to SceneSoundManager.AddSound when this
 * component awakes. SceneSound holds one sound's settings, its clip list and the runtime fields an
 * audio player fills in.
 */
using Com;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Sound
{
    public class SceneAdditionSounds : MonoBehaviour
    {
        [SerializeField]
        private List<SceneSound> _sounds = new List<SceneSound>();       

        private void Awake()
        {
            _sounds.ForEach(a =>
            {
                SceneSoundManager.AddSound(a);
            });
        }
    }

    [System.Serializable]
    public class SceneSound
    {
        public string Name;        
        public bool PlayOnAwake;
        public bool Loop;
        [HideInInspector]
        public SceneSoundAudioSource ScriptAudioSource;
        [HideInInspector]
        public bool IsPlayed;
        public List<AudioClip> Clips = new List<AudioClip>();
        /// <summary>
        /// Index into Clips of the clip to use; it must be within the list's range.
        /// </summary>
        public int CurrentClipID;
        public float Volume = 1;
        public bool IsOnlyRu;
    }
}
