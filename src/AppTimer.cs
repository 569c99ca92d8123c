using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Game time runs at gameTimeScale; the GUI's time runs whatever the scale.
    /// </summary>
    public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
    {
        public float gameTimeScale = 1;

        public float guiDTime
        {
            get { return Time.deltaTime; }
        }
    }
}
