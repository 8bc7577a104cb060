using System.Collections;
using UnityEngine;

/// <summary>
/// The ball's move between points.
/// </summary>
public class BallIntervalMove : MonoBehaviour
{
    public IEnumerator IntervalStartSet() { yield break; }
    public void Move() { }
}
