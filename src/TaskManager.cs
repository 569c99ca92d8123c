/*
 * Keeps one level's start and end conditions and its task list: LoadData sets all three together
 * and ClearAll drops them.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The level's start and end conditions and its tasks.
    /// </summary>
    public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
    {
        public LDStartCondition startCondition;
        public LDEndCondition endCondition;
        public List<LDTask> tasks = new List<LDTask>();

        public void LoadData(LDStartCondition start, LDEndCondition end, List<LDTask> levelTasks)
        {
            startCondition = start;
            endCondition = end;
            // Copies the list so later changes to the caller's list do not reach the tasks; a null
            // list throws here.
            tasks = new List<LDTask>(levelTasks);
        }

        public void ClearAll()
        {
            startCondition = null;
            endCondition = null;
            // Empties the current list in place, so code holding it sees it cleared.
            tasks.Clear();
        }
    }
}
