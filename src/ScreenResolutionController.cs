/*
 * Sorts the screen into one of three aspect classes by width divided by height, rounded to two
 * decimals. The result is computed on the first read of Device and cached in static fields, and
 * the pixel size is kept in Resolution.
 */
using System;
using UnityEngine;

namespace Com {
    public class ScreenResolutionController {
        #region Constants

        private const float iPadScreenRatio = 1.33f;
        private const float iPhoneScreenRatio = 1.5f;
        private const float iPhoneWideScreenRatio = 1.78f;

        #endregion

        #region Fields

        /// <summary>
        /// Stays at (0, 0) until Device is read for the first time.
        /// </summary>
        public static Vector2 Resolution;

        private static bool _isInit = false;
        private static DeviceResolution _device;

        #endregion

        #region Properties public

        public static DeviceResolution Device {
            get {
                if (!_isInit) {
                    _device = DetectDevice();
                    _isInit = true;
                }

                return _device;
            }
        }

        #endregion

        #region Logic

        private static DeviceResolution DetectDevice() {
            Resolution = new Vector2(Screen.width, Screen.height);
            // Examples: 2048x1536 gives 1.33 (iPad), 960x640 gives 1.5 (iPhone) and 1920x1080
            // gives 1.78 (iPhoneWide); a portrait 640x960 gives 0.67, which also lands in iPad.
            float ratio = (float)(Math.Round((double)Resolution.x / Resolution.y, 2));

            if (ratio <= iPadScreenRatio) {
                return DeviceResolution.iPad;
            } else if (ratio > iPadScreenRatio && ratio <= iPhoneScreenRatio) {
                return DeviceResolution.iPhone;
            }

            return DeviceResolution.iPhoneWide;
        }

        #endregion
        public enum DeviceResolution {
            iPad,
            iPhone,
            iPhoneWide
        }
    }
}
