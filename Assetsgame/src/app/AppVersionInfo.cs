/*
 * Holds a build number and a bundle tag read from text of the form number/tag, where the tag must
 * start with "b". TryParse reports bad input by returning false instead of throwing.
 */
namespace Assets.game.app
{
    class AppVersionInfo
    {
        public AppVersionInfo(int buildVersion, string bundleVersion)
        {
            this.buildVersion = buildVersion;
            this.bundleVersion = bundleVersion;
        }

        public int buildVersion { get; private set; }
        public string bundleVersion { get; private set; }

        /// <summary>
        /// The string must split into exactly two parts: "12/b3" gives 12 and "b3", while "12/3",
        /// "x/b3", "12/b3/x" and an empty string return false and leave versionInfo null.
        /// </summary>
        public static bool TryParse(string str, out AppVersionInfo versionInfo)
        {
            versionInfo = null;
            if (string.IsNullOrEmpty(str)) return false;
            var parts = str.Split('/');
            if (parts.Length != 2) return false;

            int buildVersion;
            if (!int.TryParse(parts[0], out buildVersion)) return false;

            var bundleVersion = parts[1];
            if (!bundleVersion.StartsWith("b")) return false;

            versionInfo = new AppVersionInfo(buildVersion, bundleVersion);
            return true;
        }
    }
}
