/*
 * Base for the scene tests: each instance points saved data at a fresh temporary folder and resets
 * the frame loop before and after. Helpers send commands to Game and read back windows, texts,
 * sprites and button states by object path.
 */
using System;
using System.IO;
using System.Linq;
using TimeManagerEngine.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeManagerEngine.Tests
{
    /// <summary>
    /// Each test starts with no objects and its own empty folder for saved profiles, and plays
    /// the example's scenes with a user's commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// Each instance gets a new Guid, and xUnit builds one instance per test, so no two tests
        /// share saved profiles.
        /// </summary>
        protected readonly string dataHome = Path.Combine(Path.GetTempPath(), "tme-tests", Guid.NewGuid().ToString());

        protected GameTest()
        {
            // On Linux, .NET resolves LocalApplicationData from XDG_DATA_HOME, so
            // persistentDataPath lands inside dataHome.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            FrameLoop.Reset();
        }

        public void Dispose()
        {
            FrameLoop.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
            if (Directory.Exists(dataHome)) Directory.Delete(dataHome, true);
        }

        /// <summary>
        /// Starts the game and makes these profiles, the last one selected.
        /// </summary>
        protected static void StartWith(params string[] names)
        {
            Game.Start();
            foreach (string name in names)
            {
                // The first name is typed into the new-player panel already open; later names go
                // through the profiles list.
                if (Player.I.Ids.Count > 0) Do("click ProfilesButton", "click NewButton");
                Do("type " + name, "click NewPlayerPanel/OkButton");
            }
            // With several profiles the list is confirmed, keeping the last one made selected.
            if (Player.I.Ids.Count > 1) Do("click PlayersPanel/OkButton");
        }

        protected static void Do(params string[] commands)
        {
            foreach (string command in commands) Game.Do(command);
        }

        protected static string Windows()
        {
            // The window list is the screen's second line, after its "windows: " prefix.
            return Game.Screen().Split(Environment.NewLine)[1].Substring("windows: ".Length);
        }

        protected static string Text(string path)
        {
            return GameObject.Find(path).GetComponent<tk2dTextMesh>().text;
        }

        protected static string SpriteOf(string path)
        {
            GameObject go = GameObject.Find(path);
            // Uses the tk2d sprite's name when the object has one, otherwise the UI Image's sprite
            // name.
            return go.GetComponent<tk2dBaseSprite>()?.spriteName ?? go.GetComponent<UnityEngine.UI.Image>().sprite.name;
        }

        protected static bool Shown(string path)
        {
            return GameObject.Find(path) != null;
        }

        protected static bool Disabled(string path)
        {
            return GameObject.Find(path).GetComponent<tk2dSpriteButton>().ButtonState == tk2dSpriteButton.eButtonState.kDisabled;
        }
    }
}
