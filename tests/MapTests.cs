/*
 * Opens MetaMap or SecondaryMetaMap for a profile with a fixed set of open levels and stars, then
 * checks spot sprites, medal points, the selection marker, level clamping, the loading path into
 * the game, the lock message, decorations and drifting clouds. OpenMap writes the progress before
 * switching scene, so the map is built from those values.
 */
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
    public class MapTests : GameTest
    {
        /// <summary>
        /// Levels 1 to 5 open with 2, 0, 1, 2 and 3 stars; the current level is 1.
        /// </summary>
        static void OpenMap(string map = "MetaMap")
        {
            StartWith("Alice");
            Player.I.MaxAvailableLevel = 5;
            // CopyTo fills levelStars from index 0, so indices 0 to 4 hold the stars of levels 1
            // to 5.
            new[] { 2, 0, 1, 2, 3 }.CopyTo(Player.I.levelStars, 0);
            Do("scene " + map);
        }

        static Vector3 PositionOf(string path)
        {
            return GameObject.Find(path).transform.position;
        }

        [Fact]
        public void SpotsShowLockedOpenMedalsAndTheSelectedLevel()
        {
            OpenMap();

            // The expected sprites follow the stars: an open level uses spot_(stars + 2) and a
            // locked one spot_1, so 2 stars give spot_4 and 0 stars give spot_2. The point is Open
            // for 0 stars, then Bronze, Silver and Gold for 1 to 3, and Closed when locked.
            Assert.Equal(("spot_4", "Point_Silver"), (SpriteOf("Level01"), SpriteOf("Level01/Point")));
            // Only the current level shows a flag, and with 2 stars Star2 is shown but Star3 is
            // not.
            Assert.True(Shown("Level01/Flag") && Shown("Level01/Stars/Star2"));
            Assert.False(Shown("Level01/Stars/Star3"));
            Assert.Equal(PositionOf("Level01"), PositionOf("SelectEffect"));
            Assert.Equal(("spot_2", "Point_Open"), (SpriteOf("Level02"), SpriteOf("Level02/Point")));
            Assert.Equal(("spot_3", "Point_Bronze"), (SpriteOf("Level03"), SpriteOf("Level03/Point")));
            Assert.Equal(("spot_5", "Point_Gold"), (SpriteOf("Level05"), SpriteOf("Level05/Point")));
            Assert.Equal(("spot_1", "Point_Closed"), (SpriteOf("Level06"), SpriteOf("Level06/Point")));
            Assert.False(Shown("Level02/Flag") || Shown("Level02/Stars") || Shown("Level06/Flag"));
        }

        [Fact]
        public void ClickSelectsAnOpenLevelButNotALockedOne()
        {
            OpenMap();
            Do("click Level03");
            Assert.Equal(3, Player.I.CurrentLevel);
            Assert.Equal(PositionOf("Level03"), PositionOf("SelectEffect"));
            // Selecting a level moves SelectEffect onto it but leaves its spot and point sprites
            // as they were.
            Assert.Equal(("spot_3", "Point_Bronze"), (SpriteOf("Level03"), SpriteOf("Level03/Point")));
            Do("click Level06");
            // Level06 is beyond MaxAvailableLevel 5, so clicking it keeps level 3 selected.
            Assert.Equal(3, Player.I.CurrentLevel);

            Do("click Level01");
            Assert.True(Shown("Level01/Stars/Star2"));
            Assert.False(Shown("Level03/Flag"));
        }

        [Fact]
        public void CurrentLevelIsKeptOnTheShownMap()
        {
            OpenMap();
            Player.I.CurrentLevel = 55;
            Do("scene MetaMap");
            // Reloading the scene pulls a level beyond MetaMap's range, here 55, back to 50, and
            // SecondaryMetaMap then holds it at 51.
            Assert.Equal(50, Player.I.CurrentLevel);

            Do("scene SecondaryMetaMap");
            Assert.Equal(51, Player.I.CurrentLevel);
        }

        [Fact]
        public void PlayShowsTheLoadingPanelAndOpensTheLevel()
        {
            OpenMap();
            // The Animation is taken before the click, because the click leaves the map for the
            // Loader scene.
            Animation loading = MetaMapManager.Instance.windowManager.transform.Find(nameof(LoadingPanel)).GetComponent<Animation>();
            Do("click PlayButton");
            Assert.Equal(new[] { "Show", "Hide" }, loading.played);
            Assert.Equal("Loader", Scenes());
            Do("wait 6");
            Assert.Equal("Game_temp", Scenes());
        }

        [Fact]
        public void LockMessageOkClosesIt()
        {
            OpenMap();
            Do("click LockButton");
            Assert.Equal("LockMessagePanel", Windows());
            Do("click LockMessagePanel/OkButton");
            Assert.Equal("", Windows());
        }

        [Fact]
        public void UnlockedDecorationsAnimateAndCloudsDriftAndComeBackFromTheLeft()
        {
            OpenMap();
            Do("wait 2");
            Assert.True(GameObject.Find("Decoration2").GetComponent<Animation>().isPlaying);
            Assert.False(GameObject.Find("Decoration3").GetComponent<Animation>().isPlaying);

            float x1 = PositionOf("Cloud1").x, x4 = PositionOf("Cloud4").x;
            Do("wait 0");
            // Over one "wait 0" step Cloud1 moves 30 units and Cloud4 moves 90; rounding to int
            // absorbs float error.
            Assert.Equal((30, 90), ((int) System.Math.Round(PositionOf("Cloud1").x - x1), (int) System.Math.Round(PositionOf("Cloud4").x - x4)));

            // The wait is the distance left to x = 2000 divided by 90, so Cloud4 reaches that
            // edge; for example, from x = 200 it waits 20. It is then expected back on the left,
            // within the given x and y ranges.
            Do("wait " + (2000 - PositionOf("Cloud4").x) / 90);
            Vector3 back = PositionOf("Cloud4");
            Assert.InRange(back.x, -3700, -1600);
            Assert.InRange(back.y, 450, 650);
        }

        static string Scenes()
        {
            // Fully qualified because this file has no using for TimeManagerEngine.Example.
            return Example.Game.Scene;
        }
    }
}
