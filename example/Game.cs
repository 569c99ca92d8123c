/*
 * Runs the example as a text console. Start gives Scenes.Build to FrameLoop as its scene builder,
 * loads the main menu and runs a second of frames. Each input line then goes through Do, which
 * acts on the scene's objects and runs more frames, and Screen prints what the scene shows. Scene
 * holds the name that Scenes.Build last built. FrameLoop.QuitRequested ends both the input loop
 * and any run of frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TimeManagerEngine.Example
{
    /// <summary>
    /// The engine's part: loads the scenes, runs the frames, passes the user's commands on and
    /// prints the screen.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Written by Scenes.Build; here it is read only for the first line of Screen.
        /// </summary>
        public static string Scene;

        public static void Main()
        {
            Start();
            Console.WriteLine(Screen());
            string line;
            // Stops on a quit request or at the end of input, where ReadLine returns null.
            while (!FrameLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Do(line);
                Console.WriteLine(Screen());
            }
            if (FrameLoop.QuitRequested) Console.WriteLine("The game quit.");
        }

        public static void Start()
        {
            // The builder is set before the first LoadScene call, so FrameLoop already has it when
            // the main menu loads.
            FrameLoop.SceneBuilder = Scenes.Build;
            SceneManager.LoadScene("MainMenu");
            // One second of frames runs before Main prints the first screen.
            Run(1);
        }

        /// <summary>
        /// One command: click NAME, type TEXT, scene NAME, menu NAME METHOD or wait SECONDS;
        /// then a second of frames.
        /// </summary>
        public static void Do(string line)
        {
            // Split(' ', 2) keeps everything after the first space in arg. For example, "menu
            // Windows Foo" gives "menu" and "Windows Foo", so target is the object named Windows
            // and method is Foo.
            string[] words = line.Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            // The target is looked up by the first word of arg for every command, including those
            // that never use it.
            GameObject target = GameObject.Find(arg.Split(' ')[0]);
            // type writes to the first text input found; with none, type falls through to Cannot
            // do.
            tk2dUITextInput input = UnityEngine.Object.FindObjectsOfType<tk2dUITextInput>().FirstOrDefault();

            if (words[0] == "click" && target)
            {
                tk2dUIItem item = target.GetComponent<tk2dUIItem>();
                // A tk2dUIItem is clicked in preference to a Unity Button on the same object; with
                // neither, nothing happens.
                if (item) item.Click();
                else target.GetComponent<Button>()?.onClick.Invoke();
            }
            else if (words[0] == "type" && input)
            {
                // Appending one character at a time sets Text once per character instead of once
                // for the whole string.
                foreach (char c in arg) input.Text += c;
            }
            else if (words[0] == "menu" && target)
            {
                string method = arg.Split(' ').Last();
                foreach (Component c in target.GetComponents<Component>())
                {
                    MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    // Every component on the target that has a method of that name marked
                    // [ContextMenu] has it invoked, with no arguments.
                    if (m?.GetCustomAttribute<ContextMenu>() != null) m.Invoke(c, null);
                }
            }
            else if (words[0] == "scene") SceneManager.LoadScene(arg);
            else if (words[0] == "wait") Run(float.Parse(arg));
            else Console.WriteLine("Cannot do: " + line);
            // Every command, known or not, ends with one more second of frames, so wait 2 runs
            // three seconds in all.
            Run(1);
        }

        public static void Run(float seconds)
        {
            // The frame count is seconds divided by Time.deltaTime, rounded. At a deltaTime of
            // 0.02, Run(1) runs 50 frames; a quit request stops the run early.
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !FrameLoop.QuitRequested; i++)
            {
                FrameLoop.RunFrame();
            }
        }

        /// <summary>
        /// The scene, the shown windows, the music, and what each active object shows.
        /// </summary>
        public static string Screen()
        {
            var lines = new List<string>
            {
                "scene: " + Scene,
                "windows: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<wqWindowCustomClip>().Select(w => w.name)),
                "music: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name))
            };
            // Every object with a Transform is checked, and an object with nothing to show gets no
            // line.
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
            {
                var shows = new List<string>();
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is tk2dTextMesh mesh) shows.Add("\"" + mesh.text + "\"");
                    if (c is Text text) shows.Add("\"" + text.text + "\"");
                    if (c is tk2dBaseSprite sprite) shows.Add(sprite.spriteName);
                    if (c is Image image && image.sprite) shows.Add(image.sprite.name);
                    if (c is tk2dSpriteButton button && button.ButtonState == tk2dSpriteButton.eButtonState.kDisabled) shows.Add("(off)");
                    if (c is Animation anim && anim.isPlaying) shows.Add("plays " + anim.played.Last());
                    if (c is tk2dUIProgressBar bar) shows.Add("bar " + bar.Value.ToString("0.00"));
                }
                // The position is added only to objects that already show something.
                if (shows.Count > 0 && go.transform.position.x + go.transform.position.y != 0)
                {
                    shows.Add($"at ({go.transform.position.x:0}, {go.transform.position.y:0})");
                }
                if (shows.Count > 0) lines.Add("  " + Path(go) + ": " + string.Join(" ", shows));
            }
            return string.Join(Environment.NewLine, lines);
        }

        static string Path(GameObject go)
        {
            Transform parent = go.transform.parent;
            // A name gets its parent as a prefix only when that parent has a parent of its own.
            // Player1 under PlayersPanel under Windows prints as PlayersPanel/Player1, while a
            // child of the scene root prints bare.
            return parent && parent.parent ? parent.name + "/" + go.name : go.name;
        }
    }
}
