using System;

namespace GooglePlayGames
{
    // Version for the Google Play games console plugin, not to be confused with the
    // Google Play Services SDK version.
    public class PluginVersion
    {
        /// <summary>
        /// Integer and string forms of the same plugin version; update both together.
        /// </summary>
        public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";

        // The Google Play Services minimum supported version.
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
