using UnityEngine;

/// <summary>
/// The pages of the training select screen.
/// </summary>
public class PageController : MonoBehaviour
{
    public int GetPage { get; private set; }
}
