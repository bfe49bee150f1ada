/*
 * Serializable enum of six platform targets; Android is the zero default.
 */
namespace DTDEditor {
    [System.Serializable]
    public enum DTDPlatform {
        Android,
        iOS,
        MacOS,
        Windows,
        WebGL,
        WinStore
    }
}
