/*
 * Stores textures as PNG files named "<fileName>.png" inside a given folder, checks whether they
 * exist, and builds a sprite or a file URI for loading them back.
 */
using System.IO;
using UnityEngine;

namespace Com.Services {
    public class ImageSerializator {
        private static string GetImageFullPath(string fileName, string path) {
            return string.Format("{0}/{1}.png", path, fileName);
        }

        public static bool IsImageExists(string fileName, string path) {
            return File.Exists(GetImageFullPath(fileName, path)) ? true : false;
        }

        /// <summary>
        /// An existing file is replaced only when isReloaded is true; otherwise it is kept and the
        /// texture is not encoded at all.
        /// </summary>
        public static void SaveImage(string fileName, string path, Texture2D image, bool isReloaded) {
            string imagePath = GetImageFullPath(fileName, path);

            if (IsImageExists(fileName, path)) {
                if (isReloaded) {
                    File.Delete(imagePath);
                    File.WriteAllBytes(imagePath, image.EncodeToPNG());
                }
            }
            else {
                File.WriteAllBytes(imagePath, image.EncodeToPNG());
            }
        }

        public static Sprite LoadSpriteFromTexture(Texture2D image, float pixelPerMeter) {
            // Uses the whole texture with the pivot at its centre.
            return Sprite.Create(image, new Rect(0, 0, image.width, image.height),
                new Vector2(0.5f, 0.5f), pixelPerMeter);
        }

        public static string GetImagePathForLoad(string fileName, string path) {
            return string.Format("file:///{0}", GetImageFullPath(fileName, path));
        }
    }
}
