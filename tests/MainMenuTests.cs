/*
 * Drives the main menu through the GameTest helpers (Game.Start, StartWith and the scripted Do
 * steps) and asserts on the shown objects, open windows, scene name, music and saved files. Two
 * tests set the platform or build type before frames run, so the menu is laid out for those
 * settings. The other tests start from a menu that already has a named profile.
 */
using System.IO;
using System.Linq;
using TimeManagerEngine.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TimeManagerEngine.Tests
{
    public class MainMenuTests : GameTest
    {
        [Fact]
        public void DesktopStartFadesInPlaysTheMenuAndAsksForAName()
        {
            Game.Start();

            Assert.False(Shown("Shadow"));
            // Single() fails the test if the bottom panel played no clip or more than one, so
            // exactly one show animation is expected.
            Assert.Equal("bottom_panel_show", GameObject.Find("BottomPanel").GetComponent<Animation>().played.Single());
            Assert.Contains("music: music_main_menu", Game.Screen());
            // On desktop the new-name window is the only open window when there is no profile yet.
            Assert.Equal("NewPlayerPanel", Windows());
            Assert.True(Shown("TrophiesButton"));
            Assert.False(Shown("MainMenu/CreditsButton"));
        }

        [Fact]
        public void PhoneStartMakesAProfileSilentlyAndHidesTheDesktopButtons()
        {
            // The platform is set before Game.Start so the very first frames see Android.
            Application.platform = RuntimePlatform.Android;
            Game.Start();

            // Ids holding just "Player" shows a profile was made without asking for a name, which
            // is why no window is open below.
            Assert.Equal(new[] { "Player" }, Player.I.Ids);
            Assert.Equal("", Windows());
            Assert.False(Shown("ExitButton") || Shown("WelcomeLabel") || Shown("ProfilesButton"));
            Assert.True(Shown("MainMenu/CreditsButton"));
        }

        [Fact]
        public void DemoBuildShowsCreditsAndTrophiesOffHideTheirButton()
        {
            FrameLoop.SceneBuilder = Scenes.Build;
            SceneManager.LoadScene("MainMenu");
            FrameLoop.RunFrame();
            // These two values are changed between the scene's first frame and Game.Run(1), so the
            // asserts show the menu after a frame that ran with them.
            BuildType.instance.type = BuildType.Type.Demo;
            ProjectSettings.I.isTrophiesEnabled = false;
            Game.Run(1);

            Assert.True(Shown("MainMenu/CreditsButton"));
            Assert.False(Shown("TrophiesButton"));
        }

        [Fact]
        public void MenuButtonsOpenTheirWindows()
        {
            StartWith("Alice");

            foreach (string button in new[] { "ProfilesButton", "TrophiesButton", "SettingsButton", "ExtrasButton" })
            {
                Do("click " + button);
                // Derived window name, for example "TrophiesButton" to "TrophiesPanel" to
                // "AchievementsPanel", and "ProfilesButton" to "PlayersPanel".
                Assert.Equal(button.Replace("Button", "Panel").Replace("Trophies", "Achievements").Replace("Profiles", "Players"), Windows());
                // The same three closing clicks follow every window, so each pass relies on one of
                // them closing whichever window just opened.
                Do("click ExtrasPanel/CancelButton", "click PlayersPanel/OkButton", "click CloseButton");
            }
            Do("click ExtrasButton", "click ExtrasPanel/CreditsButton");
            // Contains rather than Equal lets other windows, such as the ExtrasPanel it was opened
            // from, be listed alongside the credits.
            Assert.Contains("CreditsPanel", Windows());
        }

        [Fact]
        public void QuitAsksNoClosesYesSavesAndEnds()
        {
            StartWith("Alice");
            Do("click ExitButton");
            Assert.Equal("Exit", Text("ConfirmPanel/Title"));
            Do("click NoButton");
            Assert.Equal("", Windows());
            Assert.False(FrameLoop.QuitRequested);

            Do("click ExitButton", "click YesButton");
            Assert.True(FrameLoop.QuitRequested);
            // Confirming the exit must also leave players.json under
            // Application.persistentDataPath.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "players.json")));
        }

        [Fact]
        public void PlayGoesToTheComicOnceThenToTheMapOrTheSecondMap()
        {
            StartWith("Alice");
            // The first play goes to the comic scene Screensaver1; "wait 3" lets the switch finish
            // before the scene is read.
            Do("click PlayButton", "wait 3");
            Assert.Equal("Screensaver1", Game.Scene);

            Do("scene MainMenu", "click PlayButton", "wait 3");
            Assert.Equal("MetaMap", Game.Scene);

            // Level 51 alone still leads to MetaMap; the second map needs comicsShowed[7] set too.
            Player.I.CurrentLevel = 51;
            Do("scene MainMenu", "click PlayButton", "wait 3");
            Assert.Equal("MetaMap", Game.Scene);
            // Showing MetaMap pulls CurrentLevel back to 50 (MapTests shows 55 becoming 50), so 51
            // is set again before the last run.
            Player.I.CurrentLevel = 51;
            Player.I.comicsShowed[7] = 1;
            Do("scene MainMenu", "click PlayButton", "wait 3");
            Assert.Equal("SecondaryMetaMap", Game.Scene);
        }

        [Fact]
        public void ReloadBringsBackTheMenuThroughTheLoader()
        {
            StartWith("Alice");
            Do("click SettingsButton", "click ReloadButton");
            Assert.Equal("Loader", Game.Scene);
            Do("wait 3");
            Assert.Equal("MainMenu", Game.Scene);
            // Exactly one Player object after the reload means going through Loader does not leave
            // a second copy.
            Assert.Single(Object.FindObjectsOfType<Player>());
        }
    }
}
