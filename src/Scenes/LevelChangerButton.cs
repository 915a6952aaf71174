/*
 * When pressed, the button asks the shared LevelChanger to load the inspector-set level, passing
 * its inspector-set ad flag.
 */
using Com.Scenes;
using Com;
using Com.Coroutines;
using UnityEngine;

namespace Com.Scenes
{
    public class LevelChangerButton : AbstractButton
    {
        [SerializeField] protected LevelId _levelId;
        [SerializeField] private bool _isLoadwithAd;

        protected override void ButtonAction()
        {
            StartLoadLevel();
        }

        protected virtual void StartLoadLevel()
        {
            // Subclasses can override this method to change how the load is started.
            SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(_levelId, true, _isLoadwithAd);
        }
    }
}
