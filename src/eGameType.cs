namespace CowCatch
{
    /// <summary>
    /// The available game modes.
    /// </summary>
    public enum eGameType
    {
        Standard = 0,
        Timed = 1,
        StandardHardcore = 2,
        TimedHardcore = 3
    }
}
