/*
 * Gives each MonoBehaviour subclass T one shared instance through Instance. The instance is found
 * or created lazily under a lock, and Instance returns null once applicationIsQuitting is set.
 */
using UnityEngine;
namespace ZENNETO.StanderMobile.Utilites
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// Static fields in a generic class exist once per closed type, so each T caches its own
        /// instance.
        /// </summary>
        private static T _instance;
        private static object _lock = new object();
        public static bool applicationIsQuitting = false;
        public static T Instance
        {
            get
            {
                if (applicationIsQuitting)
                {
                    return null;
                }
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        // An existing scene object is preferred; a new GameObject named after T is
                        // created only when none is found.
                        _instance = (T)FindObjectOfType(typeof(T));
                        if (FindObjectsOfType(typeof(T)).Length > 1)
                        {
                            return _instance;
                        }
                        if (_instance == null)
                        {
                            GameObject singleton = new GameObject();
                            _instance = singleton.AddComponent<T>();
                            singleton.name = "(singleton) " + typeof(T).ToString();
                        }
                    }
                    return _instance;
                }
            }
        }
    }
}
