using UnityEngine;

/// <summary>
/// The player's saved data.
/// </summary>
public static class SaveData
{
    public static int AppRateCount { get; set; }
    public static int AppRateFlg { get; set; }
    public static int CPUBattleSelectDifficulty { get; set; }
    public static int CPUBattleSelectPoins { get; set; }
    public static int ChallengePlayCount { get; set; }
    public static int CoinCount { get; set; }
    public static int CoinsFromPoints { get; set; }
    public static int ContinuousLogin { get; set; }
    public static int ContinuousLoginSub { get; set; }
    public static int CountrySelect { get; set; }
    public static int CountrySelectCheck { get; set; }
    public static int FirstAppRateFlg { get; set; }
    public static int FirstLoginAction { get; set; }
    public static int FirstTraining { get; set; }
    public static int FirstWorldTour { get; set; }
    public static string GenerateId { get; set; }
    public static int LanguageKey { get; set; }
    public static int LastCPUBattleEnemy { get; set; }
    public static int LifeCount { get; set; }
    public static float LifeCounter { get; set; }
    public static string LifeMoveTime { get; set; }
    public static int MaxClearStage { get; set; }
    public static int PlayerRankingNumber { get; set; }
    public static int PlayerSelectRacket { get; set; }
    public static int PointCount { get; set; }
    public static float RacketGripPosX { get; set; }
    public static float RacketGripPosY { get; set; }
    public static int RacketMoveOn { get; set; }
    public static int RankingPlayCount { get; set; }
    public static int SecondAppRateCount { get; set; }
    public static int TotalLogin { get; set; }
    public static int TrainingPlayCount { get; set; }
    public static int TutorialPlay { get; set; }
    public static int TutorialPlayNumber { get; set; }
    public static int UseRacket { get; set; }
    public static int UserDataSet { get; set; }
    public static string UserName { get; set; }
    public static int WorldTourMove { get; set; }

    public static int LevelSelectClearLoad(int level) { return 0; }
    public static void LevelSelectClearRecord(int level, int value) { }
    public static int MedalCountSaveLoad(int id) { return 0; }
    public static void MedalCountSaveRecord(int id, int value) { }
    public static int RacketOpenLoad(int racketId) { return 0; }
    public static void RacketOpenRecord(int racketId, int value) { }
    public static int StageClearLoad(int stageId) { return 0; }
    public static void StageClearRecord(int stageId, int value) { }
    public static RacketData PlayerRacketParameterLoad() { return null; }
    public static void PlayerRacketParameterDestroy() { }
}
