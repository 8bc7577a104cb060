/// <summary>
/// One stage of the stage mode, and which stage is being played.
/// </summary>
public class StageMst
{
    public enum StageType
    {
        NormalStage,
        GimmickStage,
        TrainingStage,
    }

    public static int StageNumCheck;
    public static bool TrainingStageCheck;

    public int stageID;
    public StageType stageType;
    public int stageNumber;
    public int enemyNumber;
    public int score;
    public int set;
    public int trainingLevel;
    public float trainingTime;

    /// <summary>
    /// MaxClearStage becomes the largest cleared stage that exists.
    /// </summary>
    public static void StageMaxClearCheck()
    {
        for (int i = StageSelectManager.stageMsts.Length - 1; i >= 0; i--)
        {
            if (SaveData.StageClearLoad(StageSelectManager.stageMsts[i].stageID) == 1)
            {
                SaveData.MaxClearStage = StageSelectManager.stageMsts[i].stageID;
                return;
            }
        }
    }
}
