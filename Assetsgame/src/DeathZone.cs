using UnityEngine;

/// <summary>
/// Spikes, water or a fall: the character touching it dies.
/// </summary>
public class DeathZone : MonoBehaviour {
    public void OnTriggerEnter2D(Collider2D other) {
        if (other.GetComponent<CharacterControl>() != null) {
            FindObjectOfType<GameControl>().KillCharacter();
        }
    }
}
