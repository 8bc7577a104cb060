using UnityEngine;

/// <summary>
/// The racket of the demo play.
/// </summary>
public class DemoPlayerRacket : MonoBehaviour
{
    [SerializeField] private Animator animator;     // デモラケットのアニメーター

    /// <summary>
    /// Plays the demo's motion, an Animator state such as "DemoRacket_1".
    /// </summary>
    public string SetAnimatorName
    {
        set { animator.Play(value); }
    }
}
