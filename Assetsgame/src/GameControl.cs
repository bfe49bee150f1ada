using System;
using UnityEngine;

/// <summary>
/// The level's root: its time, the pause reasons and the events its objects raise.
/// </summary>
public class GameControl : MonoBehaviour {
    /// <summary>
    /// Each pause reason is its own bit; the level runs only while no bit is set.
    /// </summary>
    [Flags]
    public enum PauseMask {
        Gameplay = 1,
        Chest = 2,
        Query = 4,
        Death = 8
    }

    public CharacterControl m_characterControl;
    public HammerController m_hammerController;
    [SerializeField] private CheckpointCollection m_checkpoints;

    private PauseMask m_paused;
    private int? m_lastCheckpoint;
    private Vector3 m_startPosition;

    public event Action<int, Vector3> coinsAdded;
    public event Action doorOpened;
    public event Action<int, Chest.CheastMode> chestOpened;
    public event Action<int, Chest.CheastMode> chestClosed;
    public event Action<int> queryOpened;
    public event Action<int> queryClosed;
    public event Action characterDead;

    /// <summary>
    /// Seconds played, counted only while not paused.
    /// </summary>
    public float time { get; private set; }

    public CharacterProfile profile { get; private set; }

    void Start() {
        m_startPosition = m_characterControl.transform.position;
    }

    void Update() {
        if (m_paused == 0) {
            time += Time.deltaTime;
        }
    }

    /// <summary>
    /// The character and the hammer stop for the pause menu and death; a chest or a tip only
    /// stops the clock.
    /// </summary>
    public void SetPaused(PauseMask mask, bool paused) {
        m_paused = paused ? m_paused | mask : m_paused & ~mask;
        m_characterControl.enabled = m_hammerController.enabled = (m_paused & (PauseMask.Gameplay | PauseMask.Death)) == 0;
    }

    public void SetCharacterProfile(CharacterProfile profile) {
        this.profile = profile;
    }

    /// <summary>
    /// The character comes back at the last checkpoint reached, or where the level started.
    /// </summary>
    public void Relive() {
        m_characterControl.transform.position = m_lastCheckpoint.HasValue
            ? m_checkpoints.GetCheckpointPositionByID(m_lastCheckpoint.Value) ?? m_startPosition : m_startPosition;
    }

    public void UnlockChest(int id) {
        Array.Find(FindObjectsOfType<Chest>(), c => c.id == id).Unlock();
    }

    internal void AddCoins(int coins, Vector3 position) {
        coinsAdded?.Invoke(coins, position);
    }

    internal void ReachCheckpoint(int id) {
        m_lastCheckpoint = id;
        m_checkpoints.DeactivateBefore(id);
    }

    internal void OpenDoor() {
        doorOpened?.Invoke();
    }

    internal void OpenChest(int id, Chest.CheastMode mode, bool open) {
        (open ? chestOpened : chestClosed)?.Invoke(id, mode);
    }

    internal void OpenQuery(int id, bool open) {
        (open ? queryOpened : queryClosed)?.Invoke(id);
    }

    /// <summary>
    /// Ignored while the character is already dead.
    /// </summary>
    internal void KillCharacter() {
        if ((m_paused & PauseMask.Death) == 0) {
            characterDead?.Invoke();
        }
    }
}
