using UnityEngine;

/// <summary>
/// The hammer, led by the joystick or by the finger. Disabled while the level is paused.
/// </summary>
public class HammerController : MonoBehaviour {
    public enum MethodControl {
        Clicker,
        Joystick
    }

    [SerializeField] private float m_reach = 1.5f;

    public MethodControl currentControl { get; set; }

    /// <summary>
    /// direction is the joystick's deflection (up to 1 each way); the hammer goes as far around
    /// the character.
    /// </summary>
    public void SetPositionJoystick(Vector2 direction) {
        if (currentControl == MethodControl.Joystick && isActiveAndEnabled) {
            transform.localPosition = direction * m_reach;
        }
    }

    /// <summary>
    /// With the finger, the hammer goes where it touches, as far as its reach around the character.
    /// </summary>
    void Update() {
        if (currentControl == MethodControl.Clicker && Input.GetMouseButton(0)) {
            var characterPosition = FindObjectOfType<GameControl>().m_characterControl.transform.position;
            var offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - characterPosition;
            transform.position = characterPosition + (offset.magnitude > m_reach ? offset.normalized * m_reach : offset);
        }
    }
}
