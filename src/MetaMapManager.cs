using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TimeManagerEngine
{
    /// <summary>
    /// The world map: its windows, the select effect, the level spots' refresh and the way into a
    /// level.
    /// </summary>
    public class MetaMapManager : wqLocalSingletonBehaviour<MetaMapManager>
    {
        public wqWindowManager windowManager;
        public GameObject selectEffect;

        public event Action OnMapButtonUpdate;

        public void UpdateButtons()
        {
            OnMapButtonUpdate?.Invoke();
        }

        /// <summary>
        /// Opens the current level through the Loader scene.
        /// </summary>
        public void PlayLevel()
        {
            Player.I.NextScene = "Game_temp";
            SceneManager.LoadScene(nameof(Loader));
        }
    }
}
