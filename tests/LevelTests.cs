using System.IO;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
    public class LevelTests : GameTest
    {
        [Fact]
        public void LoadLevelGivesTheStartConditionAndResumesGameTime()
        {
            Player.I.AddPlayer("Alice");
            AppTimer.I.gameTimeScale = 0;

            LevelDataManager.I.LoadLevel(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Levels/level_01.txt")));

            Assert.Equal(new[] { 120, 80, 40, 5 }, new[] { Player.I.ResourcesHave.food, Player.I.ResourcesHave.wood, Player.I.ResourcesHave.stone, Player.I.ResourcesHave.gem });
            Assert.Equal(2, Player.I.snow);
            Assert.Equal(1, AppTimer.I.gameTimeScale);
        }
    }
}
