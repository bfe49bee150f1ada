using UnityEngine;

/// <summary>
/// The level's exit: the character reaching it completes the level, once.
/// </summary>
public class Door : MonoBehaviour {
    private bool m_opened;

    public void OnTriggerEnter2D(Collider2D other) {
        if (!m_opened && other.GetComponent<CharacterControl>() != null) {
            m_opened = true;
            FindObjectOfType<GameControl>().OpenDoor();
        }
    }
}
