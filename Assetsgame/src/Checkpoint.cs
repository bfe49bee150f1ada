using UnityEngine;

/// <summary>
/// Reached once: the character comes back here when it relives.
/// </summary>
public class Checkpoint : MonoBehaviour {
    public int idCheckpoint;
    private bool m_active = true;

    public void Deactivate() {
        m_active = false;
    }

    public Vector3 GetSpawnPosition() {
        return transform.position;
    }

    public void OnTriggerEnter2D(Collider2D other) {
        if (m_active && other.GetComponent<CharacterControl>() != null) {
            FindObjectOfType<GameControl>().ReachCheckpoint(idCheckpoint);
        }
    }
}
