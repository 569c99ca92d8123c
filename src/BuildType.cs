using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Whether this is the full game or the demo.
    /// </summary>
    public class BuildType : MonoBehaviour
    {
        public enum Type
        {
            Full,
            Demo
        }

        public static BuildType instance;

        public Type type;

        private void Awake()
        {
            instance = this;
        }
    }
}
