using UnityEngine;

/// <summary>
/// The CPU's racket in training.
/// </summary>
public class EnemyRacketTraining : EnemyRacket
{
    public Transform[] spinAimPositions;
}
