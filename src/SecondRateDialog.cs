using UnityEngine;

/// <summary>
/// The rate prompt after a match.
/// </summary>
public class SecondRateDialog : MonoBehaviour
{
    public bool Initialize(int result) { return false; }
}
