using UnityEngine;

/// <summary>
/// The title's settings dialog.
/// </summary>
public class SettingManager : MonoBehaviour
{
    public void LanguageChenge(int number) { }
}
