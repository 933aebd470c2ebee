using UnityEngine;

namespace GALNELOR
{
    public delegate void Action();
    public delegate bool Predicate();

    /// <summary>
    /// One component per type: the one already in the scene, else one on a new object named after
    /// the type. Initialize runs once when the instance is first handed out.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T _instance;

        public static T Instance
        {
            get { return GetSingleton(); }
        }

        public static T GetSingleton()
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                _instance.Initialize();
            }
            return _instance;
        }

        public static void SafeRelease()
        {
            if (_instance != null)
            {
                _instance.Release();
            }
            _instance = null;
        }

        protected virtual void Initialize()
        {
        }

        public virtual void Release()
        {
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
