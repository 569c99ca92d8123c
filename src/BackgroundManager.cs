/*
 * Holds the level's background name, which LoadData replaces with whatever value it is passed.
 */
namespace TimeManagerEngine
{
    /// <summary>
    /// The level's background.
    /// </summary>
    public class BackgroundManager : wqLocalSingletonBehaviour<BackgroundManager>
    {
        public string backgroundName;

        public void LoadData(string background)
        {
            backgroundName = background;
        }
    }
}
