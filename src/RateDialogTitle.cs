using UnityEngine;

/// <summary>
/// The rate prompt on the title.
/// </summary>
public class RateDialogTitle : MonoBehaviour
{
    public void RateCheck() { }
}
