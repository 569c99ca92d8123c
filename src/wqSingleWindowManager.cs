namespace TimeManagerEngine
{
    /// <summary>
    /// Gives the scene's window manager to windows that serve more than one scene.
    /// </summary>
    public class wqSingleWindowManager : wqLocalSingletonBehaviour<wqSingleWindowManager>
    {
        public wqWindowManager wndManager;
    }
}
