/*
 * Instance is resolved lazily, by a scene search and then by making a host object; Awake registers
 * the first instance, removes later copies and keeps the survivor across scene loads before
 * calling OnCreate.
 */
using UnityEngine;

namespace Com
{
    /// <summary>
    /// The one instance of T: the one in the scene, else one made on first use. It is kept across scenes.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var instance = new GameObject(typeof(T).Name).AddComponent<T>();
                        // AddComponent runs Awake at once on the new active object, and Awake
                        // already sets _instance, so this assignment is only a fallback.
                        if (_instance == null)
                        {
                            _instance = instance;
                        }
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if (_instance != null && _instance != this)
            {
                // A later copy, such as one placed in the next loaded scene, is destroyed with its
                // whole GameObject and never reaches OnCreate.
                Destroy(gameObject);
                return;
            }
            _instance = (T)this;
            DontDestroyOnLoad(gameObject);
            OnCreate();
        }

        protected virtual void OnCreate()
        {
        }
    }
}
