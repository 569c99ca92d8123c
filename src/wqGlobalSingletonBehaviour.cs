using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// A singleton kept across scenes; the copy in a scene loaded again destroys itself.
    /// </summary>
    public class wqGlobalSingletonBehaviour<T> : wqLocalSingletonBehaviour<T> where T : wqGlobalSingletonBehaviour<T>
    {
        protected override void Awake()
        {
            if (Instance && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            base.Awake();
            DontDestroyOnLoad(gameObject);
        }
    }
}
