using System;
using UnityEngine;

/// <summary>
/// The character: it can jump while it stands on something. Disabled while the level is paused.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class CharacterControl : MonoBehaviour {
    private bool m_grounded = true;

    public event Action<bool> groundedChanged;

    public bool grounded { get { return m_grounded; } }

    public void Jump() {
        if (m_grounded && isActiveAndEnabled) {
            SetGrounded(false);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision) {
        SetGrounded(true);
    }

    public void OnCollisionExit2D(Collision2D collision) {
        SetGrounded(false);
    }

    private void SetGrounded(bool grounded) {
        if (m_grounded != grounded) {
            m_grounded = grounded;
            groundedChanged?.Invoke(grounded);
        }
    }
}
