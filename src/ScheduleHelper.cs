/*
 * Any code may add actions to the public list; ClearTaskList empties that same list object rather
 * than replacing it.
 */
using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The level's scheduled tasks.
    /// </summary>
    public class ScheduleHelper : wqLocalSingletonBehaviour<ScheduleHelper>
    {
        public List<Action> tasks = new List<Action>();

        public void ClearTaskList()
        {
            tasks.Clear();
        }
    }
}
