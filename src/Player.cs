/*
 * Keeps every named profile and the current selection in one SaveData object, which Awake replaces
 * with the contents of players.json when that file exists. CurrentLevel, MaxAvailableLevel,
 * levelStars and comicsShowed all read and write the selected profile, found by its id. The
 * session fields (resources, firemen, snow and the brain flag) live only in memory. Nothing
 * reaches disk until Save is called, and Save writes the profiles and the selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Up to three named profiles, saved as one JSON file and read back when the player object is
    /// created, and the session's state. The selected profile's progress is read through here.
    /// </summary>
    public class Player : wqGlobalSingletonBehaviour<Player>
    {
        /// <summary>
        /// What the save file holds.
        /// </summary>
        [Serializable]
        class SaveData
        {
            public List<PlayerProfile> profiles = new List<PlayerProfile>();
            public string selectedId;
        }

        /// <summary>
        /// With no save file this stays empty, so there is no profile and selectedId is null until
        /// AddPlayer runs.
        /// </summary>
        private SaveData data = new SaveData();

        public event Action<string> event_selectedIdChanged;

        /// <summary>
        /// These fields are not part of SaveData, so Save never writes them.
        /// </summary>
        public string NextScene;
        public ResourcesAmount ResourcesHave = new ResourcesAmount();
        public int FiremanReseved;
        public int snow;
        public bool OneBrainIsContain;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "players.json"); }
        }

        protected override void Awake()
        {
            base.Awake();

            // A duplicate destroyed in the base Awake leaves Instance pointing at the first
            // object, so only that object reads the file.
            if (Instance == this && File.Exists(FilePath))
            {
                data = JsonUtility.FromJson<SaveData>(File.ReadAllText(FilePath));
            }
        }

        public List<string> Ids
        {
            get { return data.profiles.Select(p => p.id).ToList(); }
        }

        public string SelectedId
        {
            get { return data.selectedId; }
        }

        PlayerProfile Selected
        {
            // Returns the first profile with the selected id, or null when none has it, so the
            // level properties below need a selection that exists.
            get { return data.profiles.Find(p => p.id == data.selectedId); }
        }

        public int CurrentLevel
        {
            get { return Selected.CurrentLevel; }
            set { Selected.CurrentLevel = value; }
        }

        public int MaxAvailableLevel
        {
            get { return Selected.MaxAvailableLevel; }
            set { Selected.MaxAvailableLevel = value; }
        }

        public int[] levelStars
        {
            get { return Selected.levelStars; }
        }

        public int[] comicsShowed
        {
            get { return Selected.comicsShowed; }
        }

        /// <summary>
        /// Adds a new profile and selects it.
        /// </summary>
        public void AddPlayer(string name)
        {
            data.profiles.Add(new PlayerProfile { id = name });
            SelectPlayer(name);
        }

        public void SelectPlayer(string name)
        {
            // The change stays in memory until Save runs.
            data.selectedId = name;
            event_selectedIdChanged?.Invoke(name);
        }

        /// <summary>
        /// Deletes the selected profile and selects the first one left.
        /// </summary>
        public void DeletePlayer()
        {
            // profiles[0] is read straight after removal, so at least one profile must remain.
            data.profiles.Remove(Selected);
            SelectPlayer(data.profiles[0].id);
        }

        public void AddResources(ResourcesAmount amount)
        {
            ResourcesHave.food += amount.food;
            ResourcesHave.wood += amount.wood;
            ResourcesHave.stone += amount.stone;
            ResourcesHave.gem += amount.gem;
        }

        public void Save()
        {
            // Creating the directory first lets the write succeed even before the folder exists.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonUtility.ToJson(data));
        }
    }
}
