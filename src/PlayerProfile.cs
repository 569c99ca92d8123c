namespace TimeManagerEngine
{
    /// <summary>
    /// One named profile's progress: a new one has level 1 open and current, no stars and no
    /// comics seen.
    /// </summary>
    [System.Serializable]
    public class PlayerProfile
    {
        public string id;
        public int CurrentLevel = 1;
        public int MaxAvailableLevel = 1;
        public int[] levelStars = new int[60];
        public int[] comicsShowed = new int[8];
    }
}
