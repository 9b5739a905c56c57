namespace GooglePlayGames
{
    /// <summary>
    /// These are compile-time constants, so callers build their values in.
    /// </summary>
    public class PluginVersion
    {
        public const int VersionInt = 2321;
        public const string VersionString = "0.9.11";

        /// <summary>
        /// The minimum Google Play services (GMS) client library version code to use must be above this code.
        /// </summary>
        public const long MinGmsCoreVersionCode = 6111000;
    }
}
