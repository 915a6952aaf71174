/*
 * Runs one scene change at a time as a coroutine. With doors, both doors tween to local x 0 and
 * the coroutine waits _doorsMoveTime. If withAd is set, an interstitial is shown. OnDoorsClosed is
 * raised even when withDoors is false, and then the level's scene is loaded. Finally the doors
 * tween back out. IsLoading stays true for the whole sequence, and StartLoadLevel calls made
 * meanwhile are dropped.
 */
using System;
using System.Collections;
using Com.Services.Advertisment;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Com
{
    /// <summary>
    /// Changes scenes: closes its doors, loads the scene of the level, then opens the doors again.
    /// </summary>
    public class LevelChanger : SingletonMonoBehaviour<LevelChanger>
    {
        public static event Action OnDoorsClosed;

        [SerializeField]
        private Transform _leftDoor;
        [SerializeField]
        private Transform _rightDoor;
        [SerializeField]
        private float _doorsOpenedX = 10f;
        [SerializeField]
        private float _doorsMoveTime = 1f;

        private bool _isLoading;

        public bool IsLoading
        {
            get { return _isLoading; }
        }

        public void StartLoadLevel(LevelId level, bool withDoors = true, bool withAd = false)
        {
            if (_isLoading)
            {
                return;
            }
            StartCoroutine(LoadLevel(level, withDoors, withAd));
        }

        private IEnumerator LoadLevel(LevelId level, bool withDoors, bool withAd)
        {
            _isLoading = true;
            if (withDoors)
            {
                MoveDoors(0f);
                yield return new WaitForSeconds(_doorsMoveTime);
            }
            if (withAd)
            {
                AdvertismentController.Instance.Show(AdType.Interstitial);
            }
            if (OnDoorsClosed != null)
            {
                OnDoorsClosed();
            }
            SceneManager.LoadScene(LevelsDictionary.GetLevelDataById(level).LevelName);
            // Waits one frame so the new scene is in place before the doors open, since LoadScene
            // completes the load on the next frame rather than during the call.
            yield return null;
            if (withDoors)
            {
                MoveDoors(_doorsOpenedX);
                yield return new WaitForSeconds(_doorsMoveTime);
            }
            _isLoading = false;
        }

        /// <summary>
        /// Sends the left door to -x and the right door to +x over _doorsMoveTime. So 0 shuts them,
        /// and with the default 10 they part to -10 and 10. An unassigned door is skipped.
        /// </summary>
        private void MoveDoors(float x)
        {
            if (_leftDoor != null)
            {
                LeanTween.moveLocalX(_leftDoor.gameObject, -x, _doorsMoveTime);
            }
            if (_rightDoor != null)
            {
                LeanTween.moveLocalX(_rightDoor.gameObject, x, _doorsMoveTime);
            }
        }
    }
}
