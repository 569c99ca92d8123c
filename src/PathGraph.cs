/*
 * Holds the level's path points and the joints between them. LoadData replaces both lists with
 * copies of the ones it gets, and ClearAll empties both.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The level's path points and the joints between them.
    /// </summary>
    public class PathGraph : wqLocalSingletonBehaviour<PathGraph>
    {
        public List<LDPathPoint> points = new List<LDPathPoint>();
        public List<LDPathJoint> joints = new List<LDPathJoint>();

        public void LoadData(List<LDPathPoint> pathPoints, List<LDPathJoint> pathJoints)
        {
            points = new List<LDPathPoint>(pathPoints);
            joints = new List<LDPathJoint>(pathJoints);
        }

        public void ClearAll()
        {
            points.Clear();
            joints.Clear();
        }
    }
}
