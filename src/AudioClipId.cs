namespace TimeManagerEngine
{
    /// <summary>
    /// The music tracks; each clip is named after its id. The level tracks follow the main menu's.
    /// </summary>
    public enum AudioClipId
    {
        music_main_menu,
        music_level_01,
        music_level_02,
        music_level_03
    }
}
