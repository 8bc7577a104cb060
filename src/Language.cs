/*
 * Picks the UI language from the saved key, or from the device language when the key is -1. It
 * then initialises localisation with the enum member's name.
 */
using UnityEngine;

public class Language : MonoBehaviour
{

    public enum LANGUAGE
    {
        Japanese,
        English,
    }
    public static LANGUAGE NowLanguage = LANGUAGE.Japanese;

    static public void SetLanguage()
    {
        if (SaveData.LanguageKey == -1)
        {
            //日本語が選択されている機種だったら
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                NowLanguage = LANGUAGE.Japanese;
            }
            //それ以外なら英語
            else
            {
                NowLanguage = LANGUAGE.English;
            }
        }
        else
        {
            // The saved key is cast directly, so 0 maps to Japanese and 1 to English.
            NowLanguage = (LANGUAGE)SaveData.LanguageKey;
        }
        Localization.Initialize(NowLanguage.ToString());
        Debug.Log("言語設定完了");
    }

}
