/*
 * Serializable enum of three window values; Choise is the zero default.
 */
namespace DTDEditor {
    [System.Serializable]
    public enum DTDEditorWindow {
        Choise,
        Analytics,
        Notifications
    }
}
