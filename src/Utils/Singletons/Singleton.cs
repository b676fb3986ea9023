using UnityEngine;

namespace Utils.Singletons {
    /// <summary>
    /// Instance is the T that woke in the scene; while there is none, a new GameObject holding a T
    /// is made.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        static T instance;

        public static T Instance {
            get {
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }

        protected virtual void Awake() {
            instance = this as T;
        }
    }
}
