using UnityEngine;

/// <summary>
/// Music and sound effects.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static void PlayBgm(string bgmName) { }
    public static void PlaySe(string seName) { }
}
