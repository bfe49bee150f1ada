using UnityEngine;

/// <summary>
/// Gold picked up by the character; it goes into the level's backpack.
/// </summary>
public class Coin : MonoBehaviour {
    [SerializeField] private int m_amount = 1;

    public void OnTriggerEnter2D(Collider2D other) {
        if (other.GetComponent<CharacterControl>() != null) {
            FindObjectOfType<GameControl>().AddCoins(m_amount, transform.position);
            Destroy(gameObject);
        }
    }
}
