/*
 * Base for components that adapt themselves to the screen shape: on Awake it runs the OnAwake
 * hook, then calls one of three empty hooks chosen by the aspect class that
 * ScreenResolutionController reports. Subclasses override only the hooks they need.
 */
using UnityEngine;

namespace Com {
    public abstract class AbstractPlatformController : MonoBehaviour {
        #region Events

        #region Implemented Monobehaviour

        void Awake() {
            OnAwake();
            
            // The first read of Device measures the screen, so the branch taken here is fixed for
            // the rest of the run.
            switch (ScreenResolutionController.Device) {
                case ScreenResolutionController.DeviceResolution.iPad:
                    SetIPad();
                    break;
                case ScreenResolutionController.DeviceResolution.iPhone:
                    SetIPhone();
                    break;
                case ScreenResolutionController.DeviceResolution.iPhoneWide:
                    SetIPhoneWide();
                    break;
            }
        }

        #endregion

        #endregion

        #region Implemented IPlatformController

        protected virtual void OnAwake()
        {
            ;
        }

        protected virtual void SetIPad() {
            ;
        }

        protected virtual void SetIPhone() {
            ;
        }

        protected virtual void SetIPhoneWide() {
            ;
        }

        #endregion
    }
}
