using UnityEngine;

/// <summary>
/// A tip shown while the character stands in its area.
/// </summary>
public class Query : MonoBehaviour {
    [SerializeField] private int m_id;

    public void OnTriggerEnter2D(Collider2D other) {
        Touch(other, true);
    }

    public void OnTriggerExit2D(Collider2D other) {
        Touch(other, false);
    }

    private void Touch(Collider2D other, bool open) {
        if (other.GetComponent<CharacterControl>() != null) {
            FindObjectOfType<GameControl>().OpenQuery(m_id, open);
        }
    }
}
