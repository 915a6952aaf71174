/*
 * Pooled player for one SoundItem. Play subscribes to the manager's stop and group-state events,
 * sets clip, loop and a volume that is zero while the item's group is off, and for a non-looping
 * clip starts a coroutine that runs the callback and releases the object after the clip length.
 * Looping sounds play until a key, tag or stop-all event stops them. Releasing unsubscribes, drops
 * the callback, stops coroutines and returns the object to the manager's pool.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Com.Sounds.New
{
    public class SoundItemPoolObject : MonoBehaviour
    {
        #region Unity Editor Variables
        [SerializeField]
        private AudioSource _audioSource;
        #endregion

        public delegate void PoolReleaseDelegat();

        private Action _callback;
        private PoolReleaseDelegat _releaseMethod;
        private string _key;
        private string _tag;
        private float _cachedVolume;
        private SoundGroup _cachedSoundGroup;

        public SoundItemPoolObject SetDelegate(PoolReleaseDelegat callback)
        {
            // Only the first delegate is kept, so later calls leave it unchanged.
            if (_releaseMethod == null)
            {
                _releaseMethod = callback;
            }
            return this;
        }

        public SoundItemPoolObject Play(SoundItem soundItem, string tag, Action callback = null)
        {
            SoundItemManager.OnStopSound += StopSound;
            SoundItemManager.OnStopAllSounds += Stop;
            SoundItemManager.OnChangeSoundGroupState += ChangeSoundGroupState;

            _cachedVolume = soundItem.Volume;
            _cachedSoundGroup = soundItem.Group;
            _key = soundItem.SoundId;
            _tag = tag;
            if (soundItem.Clip != null)
            {   
                _audioSource.clip = soundItem.Clip;
                // Item volume times 1 or 0 by group state, so a 0.8 item plays at 0.8 with the
                // group on and 0 with it off.
                _audioSource.volume = _cachedVolume * (SoundItemManager.GetSoundGroupState(_cachedSoundGroup) ? 1f : 0f);
                _audioSource.loop = soundItem.Loop;

                _audioSource.Play();
                if (!soundItem.Loop)
                {
                    StartCoroutine(EndSound(soundItem.Clip.length));
                }
                // The callback runs only from EndSound, so looping or stopped sounds never invoke
                // it.
                _callback = callback;
            }
            else
            {
                // An item without a clip is released at once and its callback is never stored.
                ReleaseObject();
            }
            return this;
        }

        public void FreeObj()
        {
            return;
        }

        private void Stop()
        {
            _audioSource.Stop();
            ReleaseObject();
        }

        /// <summary>
        /// The key type compares the item's SoundId, the tag type compares the tag given at Play.
        /// </summary>
        private void StopSound(SoundItemManager.SoundStopType type, string value)
        {
            switch (type)
            {
                case SoundItemManager.SoundStopType.key:
                    if (_key == value)
                    {
                        Stop();
                    }
                    break;
                case SoundItemManager.SoundStopType.tag:
                    if (_tag == value)
                    {
                        Stop();
                    }
                    break;
            }
        }

        private IEnumerator EndSound(float clipLength)
        {
            yield return new WaitForSeconds(clipLength);
            if (_callback != null)
            {
                _callback();
            }
            ReleaseObject();            
        }

        private void ReleaseObject()
        {
            SoundItemManager.OnStopSound -= StopSound;
            SoundItemManager.OnStopAllSounds -= Stop;
            SoundItemManager.OnChangeSoundGroupState -= ChangeSoundGroupState;
            _callback = null;
            // Cancels a pending EndSound, so an early stop neither fires the callback nor releases
            // the object a second time.
            StopAllCoroutines();
            SoundItemManager.ReleaseSound(this);
        }

        /// <summary>
        /// Removes the handlers when the object is disabled, so inactive pooled objects ignore the
        /// manager's events.
        /// </summary>
        private void OnDisable()
        {
            SoundItemManager.OnStopSound -= StopSound;
            SoundItemManager.OnStopAllSounds -= Stop;
            SoundItemManager.OnChangeSoundGroupState -= ChangeSoundGroupState;
        }

        private void ChangeSoundGroupState(SoundGroup group, bool state)
        {
            if (group == _cachedSoundGroup)
            {
                // Restores the item's own volume when turned on, for example 0.8, and silences the
                // source when turned off.
                _audioSource.volume = state ? _cachedVolume : 0f;
            }
        }
    }
}
