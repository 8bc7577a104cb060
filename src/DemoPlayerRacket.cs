using UnityEngine;

/// <summary>
/// The racket of the demo play.
/// </summary>
public class DemoPlayerRacket : MonoBehaviour
{
    public string SetAnimatorName { set { } }
}
