using UnityEngine;

/// <summary>
/// The CPU's racket.
/// </summary>
public class EnemyRacket : PlayerRacket
{
    public static int setNumber;
    public static bool aiNumberSet;

    public int AINumber { get; set; }
    public bool IrregularBound { get; set; }

    public void MoveCheck(Vector3 ballMove, Vector3 hitPos, Vector3 hitPower, int hitNumber) { }
}
