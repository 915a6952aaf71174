/*
 * Plays one SceneSound through an AudioSource that Init adds to this GameObject, so Init must run
 * before Play or Stop. A flag records whether a clip is playing, so repeating Play with the
 * current clip does not restart it.
 */
using UnityEngine;

namespace Com.Sound
{
    public class SceneSoundAudioSource : MonoBehaviour
    {
        private AudioSource _source;

        [SerializeField]
        private bool _isPlaying;
        
        public void Init(SceneSound sound)
        {
            this._source = this.gameObject.AddComponent<AudioSource>();
            
            _source.playOnAwake = sound.PlayOnAwake;
            // Throws if CurrentClipID is not a valid index into Clips.
            _source.clip = sound.Clips[sound.CurrentClipID];
            _source.volume = sound.Volume;
            _source.loop = sound.Loop;
            if (sound.PlayOnAwake)
            {
                Play(sound.Clips[sound.CurrentClipID]);
            }
        }

        public void Play(AudioClip clip)
        {
            // A request for the assigned clip is ignored while it plays, while a different clip
            // always restarts the source.
            if (_source.clip == clip)
            {
                if (!_isPlaying)
                {
                    _isPlaying = true;
                    SoundStart(clip);
                }
            }
            else
            {
                _isPlaying = true;
                SoundStart(clip);
            }
        }
        private void SoundStart(AudioClip clip)
        {
            _source.clip = clip;
            _source.Play();
            _isPlaying = true;
            if(!_source.loop)
            {
                // Clears the playing flag by method name after one clip length, while a looping
                // clip stays marked playing until Stop.
                Invoke("SoundEnd", _source.clip.length);
            }
        }

        private void SoundEnd()
        {
            _isPlaying = false;
        }

        public void Stop()
        {
            _source.Stop();
            _isPlaying = false;
        }
    }
}
