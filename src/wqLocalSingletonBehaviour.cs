using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// The scene's one T. I adds one on a new object when the scene has none.
    /// </summary>
    public class wqLocalSingletonBehaviour<T> : MonoBehaviour where T : wqLocalSingletonBehaviour<T>
    {
        private static T instance;

        public static T Instance
        {
            get { return instance; }
        }

        public static T I
        {
            get
            {
                if (!instance)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            instance = (T) this;
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
