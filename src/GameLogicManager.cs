namespace TimeManagerEngine
{
    public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
    {
        /// <summary>
        /// Resumes game time, which the level's loading stopped.
        /// </summary>
        public void OnLevelStart()
        {
            AppTimer.I.gameTimeScale = 1;
        }
    }
}
