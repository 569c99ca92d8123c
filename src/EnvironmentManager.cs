/*
 * Holds the level's decorations and snow amount. LoadData sets both, copying the list, and
 * ClearAll empties the list and sets snow back to zero.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The level's decorations and snow.
    /// </summary>
    public class EnvironmentManager : wqLocalSingletonBehaviour<EnvironmentManager>
    {
        public List<LDEnvObject> envObjects = new List<LDEnvObject>();
        public int snow;

        public void LoadData(List<LDEnvObject> objects, int snowAmount)
        {
            envObjects = new List<LDEnvObject>(objects);
            snow = snowAmount;
        }

        public void ClearAll()
        {
            envObjects.Clear();
            snow = 0;
        }
    }
}
