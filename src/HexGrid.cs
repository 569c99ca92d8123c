/*
 * Holds the level's grid cells. LoadData replaces them with a copy of the given list, so the
 * caller's list stays separate.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The level's grid cells.
    /// </summary>
    public class HexGrid : wqLocalSingletonBehaviour<HexGrid>
    {
        public List<LDGridCell> cells = new List<LDGridCell>();

        public void LoadData(List<LDGridCell> gridCells)
        {
            cells = new List<LDGridCell>(gridCells);
        }
    }
}
