// Stand-in for OEPFramework (a library no registry serves): the loop groups GameLoop runs each frame.
namespace OEPFramework {
    public static class Loops {
        public const int FIXED_UPDATE = 0;
        public const int UPDATE = 1;
        public const int LATE_UPDATE = 2;

        /// <summary>
        /// Creates the groups empty. Called again (a restart), it drops every earlier registration.
        /// </summary>
        public static void Setup() {
            EngineLoopManager.Setup(FIXED_UPDATE, UPDATE, LATE_UPDATE);
        }
    }
}
