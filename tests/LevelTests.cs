/*
 * Plays the Game_temp level and the Loader scene to check how the level file reaches each manager,
 * how building presence follows the barracks level, how the level buttons work, the printed
 * building list and the loader's bar.
 */
using System;
using System.IO;
using TimeManagerEngine.Example;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
    public class LevelTests : GameTest
    {
        [Fact]
        public void LevelLoadsItsFileGivesEachManagerItsPartAndResumesGameTime()
        {
            StartWith("Alice");
            Do("scene Game_temp");

            // The level file's starting food, wood, stone and gems end up in the player's
            // resources.
            Assert.Equal((120, 80, 40, 5), (Player.I.ResourcesHave.food, Player.I.ResourcesHave.wood, Player.I.ResourcesHave.stone, Player.I.ResourcesHave.gem));
            Assert.Equal(2, Player.I.snow);
            Assert.Equal(1, AppTimer.I.gameTimeScale);
            Assert.Contains("music: music_level_01", Game.Screen());
            Assert.Equal("back_meadow", BackgroundManager.I.backgroundName);
            // Two cells, two path points and one joint: the grid and path graph each get their
            // part of the same file.
            Assert.Equal((2, 2, 1), (HexGrid.I.cells.Count, PathGraph.I.points.Count, PathGraph.I.joints.Count));
            Assert.Equal((3, 1, 1), (ObjectsManager.I.objects.Count, EnemyManager.I.enemies.Count, EnvironmentManager.I.envObjects.Count));
            Assert.Equal(4, EnemyManager.I.enemies[0].delay);
            Assert.Equal((2, 1), (EnvironmentManager.I.snow, TaskManager.I.tasks.Count));
            Assert.Equal(new[] { 1, 3 }, BoostsManager.I.availableBoosts);
            // Entering the level saves the profiles, into the per-test folder that GameTest sets
            // up.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "players.json")));
        }

        [Fact]
        public void BuildingIsPresentUpToItsLevel()
        {
            StartWith("Alice");
            Do("scene Game_temp");
            LDStartCondition start = LevelDataManager.I.LevelData.start_condition;
            // With barracks01 at 2, houses 01 and 02 are present and 03 is not; at 0 none is
            // present.
            for (int level = 0; level <= 3; level++)
            {
                start.barracks01 = level;
                Assert.Equal(level >= 1, LevelDataManager.I.IsBuildingPresent(ObjectType.Obj_FiremanHouse01));
                Assert.Equal(level >= 2, LevelDataManager.I.IsBuildingPresent(ObjectType.Obj_FiremanHouse02));
                Assert.Equal(level >= 3, LevelDataManager.I.IsBuildingPresent(ObjectType.Obj_FiremanHouse03));
            }
        }

        [Fact]
        public void PrevAndNextChangeTheLevelAndRestartClearsTheSchedule()
        {
            StartWith("Alice");
            // Two Next clicks from level 1 reach level 3, and Prev goes back one.
            Do("scene Game_temp", "click NextButton", "click NextButton");
            Assert.Equal(3, Player.I.CurrentLevel);
            Do("click PrevButton");
            Assert.Equal(2, Player.I.CurrentLevel);

            // Adds a task that does nothing, so that the restart clearing the schedule can be
            // seen.
            ScheduleHelper.I.tasks.Add(() => { });
            Do("click RestartButton");
            Assert.Empty(ScheduleHelper.I.tasks);
        }

        [Fact]
        public void PrintUniqPrefabInLevelsListsEachLevelsBuildingTypesAndAllTogether()
        {
            StartWith("Alice");
            Do("scene Game_temp");
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Debug.Log writes to the console here, so swapping Console.Out catches the printout.
            Console.SetOut(output);
            Do("menu LevelDataManager PrintUniqPrefabInLevels");
            // Restored before asserting, so a failed check leaves the console as it was.
            Console.SetOut(console);

            // Each line has the type count in brackets, then the level number or Result, then the
            // types; level 60 has none.
            Assert.Contains("[2]1   Obj_House02 Obj_Sawmill01", output.ToString());
            Assert.Contains("[0]60  ", output.ToString());
            Assert.Contains("[2]Result  Obj_House02 Obj_Sawmill01", output.ToString());
        }

        [Fact]
        public void LoaderFillsTheBarThenOpensTheNextSceneAndALevelMoreSlowly()
        {
            StartWith("Alice");
            // Tells the loader which scene to open next.
            Player.I.NextScene = "MetaMap";
            Do("scene Loader");
            float mapBar = GameObject.Find("ProgressBar").GetComponent<tk2dUIProgressBar>().Value;
            Do("wait 1");
            Assert.Equal("MetaMap", Game.Scene);

            Player.I.NextScene = "Game_temp";
            Do("scene Loader");
            // A level's bar starts at most half as full as the map's did, and a level gets four
            // seconds where the map got one.
            Assert.InRange(GameObject.Find("ProgressBar").GetComponent<tk2dUIProgressBar>().Value, 0.01f, mapBar / 2);
            Assert.NotNull(BackTextureManager.Instance.texture);
            Do("wait 4");
            Assert.Equal("Game_temp", Game.Scene);
        }
    }
}
