using UnityEngine;

/// <summary>
/// A chest on the way: the character coming to it is offered to unlock it, until it is.
/// </summary>
public class Chest : MonoBehaviour {
    public enum CheastMode {
        Wooden,
        Golden
    }

    [SerializeField] private int m_id;
    [SerializeField] private CheastMode m_mode;
    private bool m_unlocked;

    public int id { get { return m_id; } }

    public void Unlock() {
        m_unlocked = true;
    }

    public void OnTriggerEnter2D(Collider2D other) {
        if (!m_unlocked) {
            Touch(other, true);
        }
    }

    public void OnTriggerExit2D(Collider2D other) {
        Touch(other, false);
    }

    private void Touch(Collider2D other, bool open) {
        if (other.GetComponent<CharacterControl>() != null) {
            FindObjectOfType<GameControl>().OpenChest(m_id, m_mode, open);
        }
    }
}
