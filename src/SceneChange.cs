using UnityEngine;

/// <summary>
/// Scene changes.
/// </summary>
public static class SceneChange
{
    public static void FadeCanvasGroup(string sceneName) { }
}
