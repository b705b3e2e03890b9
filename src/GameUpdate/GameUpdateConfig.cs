namespace GameUpdate
{
    /// <summary>
    /// Switches of the update system.
    /// </summary>
    public static class GameUpdateConfig
    {
        public static bool LOG = false;
    }
}
