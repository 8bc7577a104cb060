/*
 * Fills an opponent information panel in one of three ways. In a level-select game it shows a
 * localized title, a 1-based level, the difficulty name and the set rules. In a normal CPU match
 * it shows the AI's name, rank and level in the current language. In a gimmick challenge it shows
 * the challenge type and level. The rank rows are hidden in gimmick and stage games. The caller's
 * action runs at the end in every case.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EnemyStatusCheck : MonoBehaviour
{
    [SerializeField]
    Text title;

    [SerializeField]
    Text nameText;

    [SerializeField]
    Text rankTitle;

    [SerializeField]
    Text rankText;

    [SerializeField]
    Text levelText;

    /// <summary>
    /// Indexed directly by LevelSelectManager.GetDifficulty and PlayGameController.GimmickLevel, so
    /// both must be 0 to 4.
    /// </summary>
    string[] difficulty = new string[]
    {
        "Easy",
        "Normal",
        "Hard",
        "Expert",
        "Master",
    };

    public void StatusWrite(int aiNumber, System.Action action)
    {
        if (PlayGameController.GimmickGame || GameControllerBase.StageGame)
        {
            rankTitle.gameObject.SetActive(false);
            rankText.gameObject.SetActive(false);
        }

        if (GameControllerBase.LevelSelectGame)
        {
            title.text = Localization.GetText("154");
            // EnemyId is 0-based and is shown 1-based: EnemyId 4 shows as level 5.
            nameText.text = "Lv.   " + (EnemyAI.aiPara[aiNumber].EnemyId + 1);
            rankText.text = " :  " + difficulty[LevelSelectManager.GetDifficulty];
            levelText.text = PlayGameController.WinSetPoint + " " + Localization.GetText("156") + " " + PlayGameController.SetCount + " " + Localization.GetText("119");
        }
        else if (!PlayGameController.GimmickGame)
        {
            AIParameter aiPara = EnemyAI.aiPara[aiNumber];

            // Any language other than Japanese gets the English name.
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                nameText.text = " : " + aiPara.nameJPN;
            }
            else
            {
                nameText.text = " : " + aiPara.nameENG;
            }

            string rankStr = aiPara.rank;
            // The rank checks for English instead, so a language that is neither Japanese nor
            // English shows the English name with the default rank text.
            if (Language.NowLanguage == Language.LANGUAGE.English)
            {
                rankStr = aiPara.rankEng;
            }

            rankText.text = " : " + rankStr;
            levelText.text = " : " + aiPara.level.ToString();
        }
        else
        {
            title.text = "Challenge Mode";
            // The number is cast to ChallengeSelectManager.GimmickType, so the enum member's name
            // is printed.
            nameText.text = " : " + (ChallengeSelectManager.GimmickType)PlayGameController.GimmickNumber;
            levelText.text = " : " + difficulty[PlayGameController.GimmickLevel];
        }

        // The action is called with no null check, so callers must pass a delegate.
        action();
    }
}
