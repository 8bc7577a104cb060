using UnityEngine;

/// <summary>
/// The title's settings dialog: language, grip position and the tutorial picker.
/// </summary>
public class SettingManager : MonoBehaviour
{
    /// <summary>
    /// Saves the language chosen (0 Japanese, 1 English) and sets it.
    /// </summary>
    public void LanguageChenge(int number)
    {
        SaveData.LanguageKey = number;
        Language.SetLanguage();
    }
}
