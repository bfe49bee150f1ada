/*
 * Gathers every Checkpoint in the scene once at Start, then lets callers deactivate checkpoints up
 * to an id or look up a spawn position. Both calls rely on Start having filled the array first.
 */
using System;
using Assets.game.views.game;
using DraneTro.Unity;
using UnityEngine;

public class CheckpointCollection : MonoBehaviour {
    Checkpoint[] m_checkpoints;

    void Start() {
        m_checkpoints = GameObject.FindObjectsOfType<Checkpoint>();
    }

    /// <summary>
    /// The comparison is inclusive, so the checkpoint with the given id is deactivated too.
    /// </summary>
    public void DeactivateBefore(int id)    {
        foreach (var checkpoint in m_checkpoints)
            if (checkpoint.idCheckpoint <= id)
                checkpoint.Deactivate();
    }

    public Vector3? GetCheckpointPositionByID(int id)  {
        var result = Array.Find(m_checkpoints, o => o.idCheckpoint == id);
        if (result == null) {
            Debug.LogErrorFormat("Checkpoint with id={0} not exists", id);
            return null;
        }
        return result.GetSpawnPosition();
    }
}
