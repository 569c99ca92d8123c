/*
 * Describes a level as nested [Serializable] classes whose field names match the keys that
 * JsonUtility reads from a level file, and loads that file into the game. On Start,
 * LevelDataManager stops game time, reads Levels/level_NN.txt from StreamingAssets (through WWW on
 * Android and iOS, directly from disk elsewhere), resets player and manager state, restarts the
 * music and calls LoadLevel. LoadLevel parses the text into a fresh LDLevel and gives each section
 * to its manager, then signals level start and saves the player. Afterwards IsBuildingPresent
 * answers from the parsed start conditions. Two editor menu commands scan levels 1 to 60 and log
 * the prefab names they use.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    /// <summary>
    /// One grid cell as stored in the level file; the whole list is handed to HexGrid.I.LoadData
    /// unchanged.
    /// </summary>
    [System.Serializable]
    public class LDGridCell
    {
        public int cell_type;
        public int cell_index;
        public int index_i;
        public int index_j;
    }

    /// <summary>
    /// A point with an id and a 2D position; together with LDPathJoint it makes up the data given
    /// to PathGraph.I.LoadData.
    /// </summary>
    [System.Serializable]
    public class LDPathPoint
    {
        public int id;
        public float pos_x;
        public float pos_y;
    }

    /// <summary>
    /// Links two points by their ids, point_id01 and point_id02.
    /// </summary>
    [System.Serializable]
    public class LDPathJoint
    {
        public int id;
        public int point_id01;
        public int point_id02;
    }

    [System.Serializable]
    public class LDObject
    {
        public int id;
        public int type;
        public float pos_x;
        public float pos_y;
        public int object_pointId;
        public int additionalInfo_1; // Params.outlookCounter
        public int additionalInfo_2; // Params.additionalResource
        public int additionalInfo_3; // Params.turnOffCounter
        public int LayerOrder;
        public JsonVector3 spawnPoint;
    }

    [System.Serializable]
    public class LDEnvObject
    {
        public int id;
        public int type;
        public float pos_x;
        public float pos_y;
        public int LayerOrder;
    }

    /// <summary>
    /// One stop on an enemy's route, with its own delay and a one-shot flag.
    /// </summary>
    [System.Serializable]
    public class LDEnemyPathPoint
    {
        public int globalPathPoint_id;
        public int delay;
        public bool isOneShot;
    }

    [System.Serializable]
    public class LDEnemyPath
    {
        public List<LDEnemyPathPoint> points;
        /// <summary>
        /// Creates the empty list so that an instance built in code never holds a null list.
        /// </summary>
        public LDEnemyPath()
        {
            points = new List<LDEnemyPathPoint>();
        }
    }

    [System.Serializable]
    public class LDEnemyObjectToRemove
    {
        public int obj_id;
    }

    [System.Serializable]
    public class LDEnemyStartConditions
    {
        public List<LDEnemyObjectToRemove> objectsToRemove;
        public LDEnemyStartConditions()
        {
            objectsToRemove = new List<LDEnemyObjectToRemove>();
        }
    }

    /// <summary>
    /// One enemy entry: its object type, start delay, route and start conditions; the constructor
    /// creates both parts so neither is null.
    /// </summary>
    [System.Serializable]
    public class LDEnemyInfo
    {
        public int id;
        public int objectType;
        public int delay;
        public LDEnemyPath path;
        public LDEnemyStartConditions conditions;
        public LDEnemyInfo()
        {
            path = new LDEnemyPath();
            conditions = new LDEnemyStartConditions();
        }
    }

    [System.Serializable]
    public class LDBackground
    {
        public string backgroundName;

        public void Clear()
        {
            backgroundName = null;
        }
    }

    /// <summary>
    /// What the level starts with: snow, resources, the level of each building and the boosts
    /// on offer.
    /// </summary>
    [System.Serializable]
    public class LDStartCondition
    {
        public int snow;
        public int food;
        public int wood;
        public int stone;
        public int gem;
        public int house01;
        public int mill01;
        public int sawmill01;
        public int quarry01;
        public int mine01;
        public int barracks01;
        public int magichouse01;
        public int humoristhouse01;
        public List<int> availableBoosts = new List<int>();

        /// <summary>
        /// Zeroes every number and empties availableBoosts in place, so the same list instance is
        /// kept.
        /// </summary>
        public void Clear()
        {
            snow = food = wood = stone = gem = 0;
            house01 = mill01 = sawmill01 = quarry01 = mine01 = 0;
            barracks01 = magichouse01 = humoristhouse01 = 0;
            availableBoosts.Clear();
        }
    }

    [System.Serializable]
    public class LDEndCondition
    {
        public void Clear()
        {
        }
    }

    [System.Serializable]
    public class LDTask
    {
    }

    /// <summary>
    /// Root of a level file. The constructor creates every part so that a new instance is usable
    /// before any JSON is read.
    /// </summary>
    [System.Serializable]
    public class LDLevel
    {
        public LDBackground background;
        public LDStartCondition start_condition;
        public LDEndCondition end_condition;
        public List<LDTask> level_tasks;
        public List<LDGridCell> grid_cells;
        public List<LDPathPoint> path_points;
        public List<LDPathJoint> path_joints;
        public List<LDObject> objects;
        public List<LDEnvObject> env_objects;
        public List<LDEnemyInfo> enemies;

        public LDLevel()
        {
            background = new LDBackground();
            start_condition = new LDStartCondition();
            end_condition = new LDEndCondition();
            level_tasks = new List<LDTask>();
            grid_cells = new List<LDGridCell>();
            path_points = new List<LDPathPoint>();
            path_joints = new List<LDPathJoint>();
            objects = new List<LDObject>();
            env_objects = new List<LDEnvObject>();
            enemies = new List<LDEnemyInfo>();
        }

        /// <summary>
        /// Empties each part in place rather than replacing it, so the sub-objects stay the same
        /// instances.
        /// </summary>
        public void Clear()
        {
            background.Clear();
            start_condition.Clear();
            end_condition.Clear();
            level_tasks.Clear();
            grid_cells.Clear();
            path_points.Clear();
            path_joints.Clear();
            objects.Clear();
            env_objects.Clear();
            enemies.Clear();
        }
    }

    public class JsonVector3
    {
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }

        public JsonVector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }
    }


    /// <summary>
    /// Reads and applies level data; other code reads the current level through LevelData and
    /// IsBuildingPresent.
    /// </summary>
    public class LevelDataManager : wqLocalSingletonBehaviour<LevelDataManager>
    {
        /// <summary>
        /// Replaced by a new instance on every LoadLevel, so a reference taken earlier from
        /// LevelData then points to the old, cleared data.
        /// </summary>
        LDLevel levelData = new LDLevel();

        /// <summary>
        /// Runs as a coroutine so that the WWW read on mobile can be awaited before the level is
        /// built.
        /// </summary>
        private IEnumerator Start()
        {
            // Game time is stopped before any level content is read or created.
            AppTimer.I.gameTimeScale = 0;

            string jsonString;

            // D2 pads the level number to two digits: CurrentLevel 7 gives "Levels/level_07.txt",
            // while 123 gives "level_123.txt".
            string FilePath = System.IO.Path.Combine(Application.streamingAssetsPath, "Levels/level_" + Player.I.CurrentLevel.ToString("D2") + ".txt");

            if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
            {
                if (FilePath.Contains("://") == false)
                    FilePath = "file://" + FilePath;

                WWW www = new WWW(FilePath);
                yield return www;

                jsonString = www.text;
                www.Dispose();
            }
            else
            {
                jsonString = System.IO.File.ReadAllText(FilePath);
            }

            // State is reset after the text has been read and before anything is built; LoadLevel
            // repeats both calls.
            ClearLevel();
            levelData.Clear();

            // Music is picked by the level number.
            AudioManager.I.StopAllTasks();
            AudioManager.I.PlayMusic(Player.I.CurrentLevel);
            LoadLevel(jsonString);
        }

        /// <summary>
        /// Editor command: loads levels 1 to 60 and logs, for each level, the distinct prefab names
        /// of its objects, then one merged list in which each name appears once. Contains makes
        /// each merge step scan the list built so far.
        /// </summary>
        [ContextMenu("PrintUniqPrefabInLevels")]
        void PrintUniqPrefabInLevels()
        {
            List<string> resultList = new List<string>();
            for (int i = 1; i <= 60; i++)
            {
                List<string> levelList = GetUniqPrefabNamesList(GetLevelJson(i));

                for (int j = 0; j < levelList.Count; j++)
                {
                    if (resultList.Contains(levelList[j]) == false)
                        resultList.Add(levelList[j]);
                }

                Debug.Log(ArrayToString(levelList, i + " ", " "));
            }

            Debug.Log(ArrayToString(resultList, "Result", " "));
        }

        /// <summary>
        /// Same steps and same output as PrintUniqPrefabInLevels, also built on
        /// GetUniqPrefabNamesList.
        /// </summary>
        [ContextMenu("PrintUniqObstaclesInLevels")]
        void PrintUniqObstaclesInLevels()
        {
            List<string> resultList = new List<string>();
            for (int i = 1; i <= 60; i++)
            {
                List<string> levelList = GetUniqPrefabNamesList(GetLevelJson(i));

                for (int j = 0; j < levelList.Count; j++)
                {
                    if (resultList.Contains(levelList[j]) == false)
                        resultList.Add(levelList[j]);
                }

                Debug.Log(ArrayToString(levelList, i + " ", " "));
            }

            Debug.Log(ArrayToString(resultList, "Result", " "));
        }

        /// <summary>
        /// Prefixes the count in brackets and appends every item after a separator; for ["a","b"]
        /// with title "Result" it gives "[2]Result  a b", with two spaces, one from the format and
        /// one from the separator.
        /// </summary>
        string ArrayToString(List<string> list, string title = "", string separator = " ")
        {
            string log = string.Format("[{0}]{1} ", list.Count, title);
            for (int j = 0; j < list.Count; j++)
            {
                log += separator + list[j];
            }

            return log;
        }

        /// <summary>
        /// Builds the same path as Start for the given level id and returns the text at once, with
        /// no coroutine.
        /// </summary>
        string GetLevelJson(int levelID)
        {
            string jsonString;

            string FilePath = System.IO.Path.Combine(Application.streamingAssetsPath, "Levels/level_" + levelID.ToString("D2") + ".txt");

            if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
            {
                if (FilePath.Contains("://") == false)
                    FilePath = "file://" + FilePath;

                WWW www = new WWW(FilePath);

                jsonString = www.text;
                www.Dispose();
            }
            else
            {
                jsonString = System.IO.File.ReadAllText(FilePath);
            }

            return jsonString;
        }


        /// <summary>
        /// Changes the level number and then calls RestartLevel, whose only step is clearing the
        /// task list of ScheduleHelper.I.
        /// </summary>
        public void PrevLevel()
        {
            Player.I.CurrentLevel--;
            RestartLevel();
        }

        public void NextLevel()
        {
            Player.I.CurrentLevel++;
            RestartLevel();
        }

        public void RestartLevel()
        {
            ScheduleHelper.I.ClearTaskList();
        }

        public LDLevel LevelData
        {
            get
            {
                return levelData;
            }
        }

        /// <summary>
        /// Parses the JSON into a separate LDLevel, so levelData is not touched; only the object
        /// list goes to ObjectsManager.I.
        /// </summary>
        public List<string> GetUniqPrefabNamesList(string json)
        {
            LDLevel level = JsonUtility.FromJson<LDLevel>(json);

            return ObjectsManager.I.GetUniqPrefabList(level.objects);
        }

        /// <summary>
        /// Order: reset state, parse into a new levelData, set starting snow and resources, then
        /// hand each section to its manager, with the path graph loaded before objects and enemies.
        /// GameLogicManager.I.OnLevelStart runs only after every manager has its data, and the
        /// player is saved last.
        /// </summary>
        public void LoadLevel(string json)
        {
            ClearLevel();
            levelData.Clear();

            // From here levelData is a new object; the Clear above acted on the previous one.
            levelData = JsonUtility.FromJson<LDLevel>(json);

            InitStartParameters();

            BackgroundManager.I.LoadData(levelData.background.backgroundName);
            HexGrid.I.LoadData(levelData.grid_cells);
            TaskManager.I.LoadData(levelData.start_condition, levelData.end_condition, levelData.level_tasks);
            // The environment gets the starting snow value as well as its objects.
            EnvironmentManager.I.LoadData(levelData.env_objects, levelData.start_condition.snow);
            PathGraph.I.LoadData(levelData.path_points, levelData.path_joints);
            ObjectsManager.I.LoadData(levelData.objects);
            EnemyManager.I.LoadData(levelData.enemies);
            BoostsManager.I.LoadData(levelData.start_condition.availableBoosts);

            GameLogicManager.I.OnLevelStart();

            Player.I.Save();
        }

        /// <summary>
        /// Resets the player's resources, reserved firemen, snow and the brain flag, then has five
        /// managers clear themselves.
        /// </summary>
        void ClearLevel()
        {
            Player.I.ResourcesHave.Clear();
            Player.I.FiremanReseved = 0;
            Player.I.snow = 0;
            Player.I.OneBrainIsContain = false;


            TaskManager.I.ClearAll();
            EnvironmentManager.I.ClearAll();
            PathGraph.I.ClearAll();
            ObjectsManager.I.ClearAll();
            EnemyManager.I.ClearAll();
        }

        /// <summary>
        /// Runs after ClearLevel has emptied Player.I.ResourcesHave. Snow is assigned directly,
        /// while the four resource amounts are packed into one ResourcesAmount and passed to
        /// AddResources.
        /// </summary>
        void InitStartParameters()
        {
            var startResources = new ResourcesAmount();

            Player.I.snow = levelData.start_condition.snow;

            startResources.food = levelData.start_condition.food;
            startResources.wood = levelData.start_condition.wood;
            startResources.stone = levelData.start_condition.stone;
            startResources.gem = levelData.start_condition.gem;
            Player.I.AddResources(startResources);
        }

        /// <summary>
        /// Each building kind has one start level in start_condition, and variant N counts as
        /// present when that level is at least N. For example, mill01 = 2 makes Obj_Mill01 and
        /// Obj_Mill02 true and Obj_Mill03 false. Fireman houses read barracks01 and wizard houses
        /// read magichouse01. Any other type returns false.
        /// </summary>
        public bool IsBuildingPresent(ObjectType objType)
        {
            switch (objType)
            {
                case ObjectType.Obj_House01:
                    return levelData.start_condition.house01 >= 1;
                case ObjectType.Obj_House02:
                    return levelData.start_condition.house01 >= 2;
                case ObjectType.Obj_House03:
                    return levelData.start_condition.house01 >= 3;
                case ObjectType.Obj_Mill01:
                    return levelData.start_condition.mill01 >= 1;
                case ObjectType.Obj_Mill02:
                    return levelData.start_condition.mill01 >= 2;
                case ObjectType.Obj_Mill03:
                    return levelData.start_condition.mill01 >= 3;
                case ObjectType.Obj_Sawmill01:
                    return levelData.start_condition.sawmill01 >= 1;
                case ObjectType.Obj_Sawmill02:
                    return levelData.start_condition.sawmill01 >= 2;
                case ObjectType.Obj_Sawmill03:
                    return levelData.start_condition.sawmill01 >= 3;
                case ObjectType.Obj_Quarry01:
                    return levelData.start_condition.quarry01 >= 1;
                case ObjectType.Obj_Quarry02:
                    return levelData.start_condition.quarry01 >= 2;
                case ObjectType.Obj_Quarry03:
                    return levelData.start_condition.quarry01 >= 3;
                case ObjectType.Obj_Mine01:
                    return levelData.start_condition.mine01 >= 1;
                case ObjectType.Obj_Mine02:
                    return levelData.start_condition.mine01 >= 2;
                case ObjectType.Obj_Mine03:
                    return levelData.start_condition.mine01 >= 3;
                case ObjectType.Obj_FiremanHouse01:
                    return levelData.start_condition.barracks01 >= 1;
                case ObjectType.Obj_FiremanHouse02:
                    return levelData.start_condition.barracks01 >= 2;
                case ObjectType.Obj_FiremanHouse03:
                    return levelData.start_condition.barracks01 >= 3;
                case ObjectType.Obj_WizardHouse01:
                    return levelData.start_condition.magichouse01 >= 1;
                case ObjectType.Obj_WizardHouse02:
                    return levelData.start_condition.magichouse01 >= 2;
                case ObjectType.Obj_WizardHouse03:
                    return levelData.start_condition.magichouse01 >= 3;
                case ObjectType.Obj_HumoristHouse01:
                    return levelData.start_condition.humoristhouse01 >= 1;
                case ObjectType.Obj_HumoristHouse02:
                    return levelData.start_condition.humoristhouse01 >= 2;
                case ObjectType.Obj_HumoristHouse03:
                    return levelData.start_condition.humoristhouse01 >= 3;
                default:
                    return false;
            }
        }
    }
}
