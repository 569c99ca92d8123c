/*
 * Holds the boost ids the level offers. LoadData copies the given list, so later changes to the
 * caller's list do not reach it.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The boosts the level offers.
    /// </summary>
    public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
    {
        public List<int> availableBoosts = new List<int>();

        public void LoadData(List<int> boosts)
        {
            availableBoosts = new List<int>(boosts);
        }
    }
}
