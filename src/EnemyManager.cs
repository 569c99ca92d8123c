/*
 * Holds the level's enemies. LoadData replaces them with a copy of the given list, and ClearAll
 * empties that copy without touching the caller's list.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The level's enemies.
    /// </summary>
    public class EnemyManager : wqLocalSingletonBehaviour<EnemyManager>
    {
        public List<LDEnemyInfo> enemies = new List<LDEnemyInfo>();

        public void LoadData(List<LDEnemyInfo> levelEnemies)
        {
            enemies = new List<LDEnemyInfo>(levelEnemies);
        }

        public void ClearAll()
        {
            enemies.Clear();
        }
    }
}
