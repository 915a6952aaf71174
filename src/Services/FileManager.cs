/*
 * Gives folder paths under Application.persistentDataPath and creates the folder on each read if
 * it is absent, so callers can write into the returned path at once.
 */
using System.IO;
using UnityEngine;

namespace Com.Services
{
    public class FileManager
    {
        private const string CacheFolderName = "AppCache";
        private const string AnotherAppsFolderName = "AnotherApps";

        public static string CacheFolderPath {
            get {
                string path = string.Format("{0}/{1}", Application.persistentDataPath, CacheFolderName);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static string AnotherAppsFolderPath
        {
            get
            {
                // Nested inside the cache folder; Directory.CreateDirectory also creates the
                // missing parent, so this works even if CacheFolderPath was never read.
                string path = string.Format("{0}/{1}/{2}", Application.persistentDataPath, CacheFolderName, AnotherAppsFolderName);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

    }
}
