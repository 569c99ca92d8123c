/*
 * Holds the level's objects as a copy of the list LoadData gets, and ClearAll empties it.
 * GetUniqPrefabList works on the list it is passed, not on the held one.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// The level's objects.
    /// </summary>
    public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
    {
        public List<LDObject> objects = new List<LDObject>();

        public void LoadData(List<LDObject> levelObjects)
        {
            objects = new List<LDObject>(levelObjects);
        }

        public void ClearAll()
        {
            objects.Clear();
        }

        /// <summary>
        /// The objects' ObjectType names, each once, in first-seen order.
        /// </summary>
        public List<string> GetUniqPrefabList(List<LDObject> levelObjects)
        {
            List<string> names = new List<string>();
            foreach (LDObject obj in levelObjects)
            {
                // The int type is cast to ObjectType, so 0 gives Obj_House01 and 4 gives
                // Obj_Mill02; a value outside the enum prints as its number.
                string name = ((ObjectType) obj.type).ToString();
                // Names keep first-seen order, so types 3, 0, 3 give Obj_Mill01 then Obj_House01.
                if (names.Contains(name) == false)
                {
                    names.Add(name);
                }
            }

            return names;
        }
    }
}
