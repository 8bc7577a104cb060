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

    public static void StageMaxClearCheck() { }
}
