using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage's contents, shown before it starts: the stage, what it holds, and whether it is
/// cleared yet.
/// </summary>
public class StageContensCheck : MonoBehaviour
{
    [SerializeField] private Text stageText;        // ステージ番号
    [SerializeField] private Text contentsText;     // 相手、ギミック、またはトレーニング
    [SerializeField] private Text ruleText;         // ポイントとセット数、または目標と時間
    [SerializeField] private GameObject clearMark;  // クリア済みの印
    [SerializeField] private float showTime = 2f;   // 表示時間

    /// <summary>
    /// Fills the panel for StageMst.StageNumCheck, hides it after showTime, then calls endAction.
    /// </summary>
    public void ContensCheck(Action endAction)
    {
        StageMst stage = StageSelectManager.stageMsts[StageMst.StageNumCheck - 1];
        AIParameter enemy = EnemyAI.aiPara[stage.enemyNumber];
        string enemyName = Language.NowLanguage == Language.LANGUAGE.Japanese ? enemy.nameJPN : enemy.nameENG;

        stageText.text = "Stage " + StageMst.StageNumCheck;
        ruleText.text = stage.score + " " + Localization.GetText("156") + " " + stage.set + " " + Localization.GetText("119");
        switch (stage.stageType)
        {
            case StageMst.StageType.GimmickStage:
                contentsText.text = (ChallengeSelectManager.GimmickType)stage.stageNumber + " : " + enemyName;
                break;
            case StageMst.StageType.TrainingStage:
                contentsText.text = ((TrainingGameController.TrainingMenu)stage.stageNumber).ToString();
                ruleText.text = stage.score + " / " + stage.trainingTime + "s";
                break;
            default:
                contentsText.text = enemyName;
                break;
        }
        clearMark.SetActive(SaveData.StageClearLoad(StageMst.StageNumCheck) == 1);
        StartCoroutine(Hide(endAction));
    }

    IEnumerator Hide(Action endAction)
    {
        yield return new WaitForSeconds(showTime);
        gameObject.SetActive(false);
        endAction();
    }
}
