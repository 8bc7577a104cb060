/*
 * Saved values, each kept in PlayerPrefs under the exact name of its property. A property's getter
 * and setter pass no key: the compiler fills in the calling property's name, so both reach the
 * same entry, and each property picks its own default for a value never saved. Per-item values use
 * a fixed prefix followed by a number, and an older racket list kept as JSON can be read once and
 * then deleted.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The player's saved data: each value is kept in PlayerPrefs under its own name.
/// </summary>
public static class SaveData
{
    /// <summary>
    /// The key is the caller's member name, so AppRateCount reads and writes "AppRateCount".
    /// Renaming a property changes its key, and values saved under the old name are no longer read.
    /// </summary>
    static int Get(int defaultValue = 0, [CallerMemberName] string key = "") { return PlayerPrefs.GetInt(key, defaultValue); }
    static void Set(int value, [CallerMemberName] string key = "") { PlayerPrefs.SetInt(key, value); }
    /// <summary>
    /// Unlike Get, GetFloat has no default for its default value, so each float property must pass
    /// its own.
    /// </summary>
    static float GetFloat(float defaultValue, [CallerMemberName] string key = "") { return PlayerPrefs.GetFloat(key, defaultValue); }
    static void SetFloat(float value, [CallerMemberName] string key = "") { PlayerPrefs.SetFloat(key, value); }
    /// <summary>
    /// A string never saved comes back as the empty string unless a default is given.
    /// </summary>
    static string GetString(string defaultValue = "", [CallerMemberName] string key = "") { return PlayerPrefs.GetString(key, defaultValue); }
    static void SetString(string value, [CallerMemberName] string key = "") { PlayerPrefs.SetString(key, value); }

    /// <summary>
    /// Properties that call Get() with no argument read 0 until their first save.
    /// </summary>
    public static int AppRateCount { get { return Get(); } set { Set(value); } }
    public static int AppRateFlg { get { return Get(); } set { Set(value); } }
    public static int CPUBattleSelectDifficulty { get { return Get(); } set { Set(value); } }
    /// <summary>
    /// The key is this name exactly as spelled here, so changing the spelling would lose the saved
    /// choice.
    /// </summary>
    public static int CPUBattleSelectPoins { get { return Get(); } set { Set(value); } }
    public static int ChallengePlayCount { get { return Get(); } set { Set(value); } }
    public static int CoinCount { get { return Get(); } set { Set(value); } }
    public static int CoinsFromPoints { get { return Get(); } set { Set(value); } }
    public static int ContinuousLogin { get { return Get(); } set { Set(value); } }
    public static int ContinuousLoginSub { get { return Get(); } set { Set(value); } }
    public static int CountrySelect { get { return Get(); } set { Set(value); } }
    public static int CountrySelectCheck { get { return Get(); } set { Set(value); } }
    public static int FirstAppRateFlg { get { return Get(); } set { Set(value); } }
    public static int FirstLoginAction { get { return Get(); } set { Set(value); } }
    public static int FirstTraining { get { return Get(); } set { Set(value); } }
    public static int FirstWorldTour { get { return Get(); } set { Set(value); } }
    public static string GenerateId { get { return GetString(); } set { SetString(value); } }
    // -1: no choice yet, so the device language decides.
    public static int LanguageKey { get { return Get(-1); } set { Set(value); } }
    public static int LastCPUBattleEnemy { get { return Get(); } set { Set(value); } }
    // A new player starts with all lives.
    public static int LifeCount { get { return Get(ServerSave.LifeMax); } set { Set(value); } }
    /// <summary>
    /// LifeCounter is read as 0 until it is first saved.
    /// </summary>
    public static float LifeCounter { get { return GetFloat(0f); } set { SetFloat(value); } }
    /// <summary>
    /// LifeMoveTime is kept as text and is empty until it is first saved.
    /// </summary>
    public static string LifeMoveTime { get { return GetString(); } set { SetString(value); } }
    public static int MaxClearStage { get { return Get(); } set { Set(value); } }
    public static int PlayerRankingNumber { get { return Get(); } set { Set(value); } }
    public static int PlayerSelectRacket { get { return Get(); } set { Set(value); } }
    public static int PointCount { get { return Get(); } set { Set(value); } }
    // The grip's middle: slider 5 of 10 on both axes.
    public static float RacketGripPosX { get { return GetFloat(0.05f); } set { SetFloat(value); } }
    public static float RacketGripPosY { get { return GetFloat(0.145f); } set { SetFloat(value); } }
    public static int RacketMoveOn { get { return Get(); } set { Set(value); } }
    public static int RankingPlayCount { get { return Get(); } set { Set(value); } }
    public static int SecondAppRateCount { get { return Get(); } set { Set(value); } }
    public static int TotalLogin { get { return Get(); } set { Set(value); } }
    public static int TrainingPlayCount { get { return Get(); } set { Set(value); } }
    public static int TutorialPlay { get { return Get(); } set { Set(value); } }
    // -1: no step of the tutorial reached yet.
    public static int TutorialPlayNumber { get { return Get(-1); } set { Set(value); } }
    /// <summary>
    /// The default is looked up at each read: a player who never chose a racket gets the racketID
    /// of the first entry in RacketData.racketModlData.
    /// </summary>
    public static int UseRacket { get { return Get(RacketData.racketModlData[0].racketID); } set { Set(value); } }
    public static int UserDataSet { get { return Get(); } set { Set(value); } }
    public static string UserName { get { return GetString(); } set { SetString(value); } }
    public static int WorldTourMove { get { return Get(); } set { Set(value); } }

    /// <summary>
    /// The key is the prefix joined to the number, so level 3 uses "LevelSelectClear3"; an entry
    /// never written reads 0.
    /// </summary>
    public static int LevelSelectClearLoad(int level) { return PlayerPrefs.GetInt("LevelSelectClear" + level, 0); }
    public static void LevelSelectClearRecord(int level, int value) { PlayerPrefs.SetInt("LevelSelectClear" + level, value); }
    public static int MedalCountSaveLoad(int id) { return PlayerPrefs.GetInt("MedalCount" + id, 0); }
    public static void MedalCountSaveRecord(int id, int value) { PlayerPrefs.SetInt("MedalCount" + id, value); }
    /// <summary>
    /// StageSelectManager counts opened rackets in list order and stops at the first one whose
    /// entry is not 1.
    /// </summary>
    public static int RacketOpenLoad(int racketId) { return PlayerPrefs.GetInt("RacketOpen" + racketId, 0); }
    public static void RacketOpenRecord(int racketId, int value) { PlayerPrefs.SetInt("RacketOpen" + racketId, value); }
    /// <summary>
    /// StageMst and StageContensCheck treat 1 as cleared, so any other stored value counts as not
    /// cleared.
    /// </summary>
    public static int StageClearLoad(int stageId) { return PlayerPrefs.GetInt("StageClear" + stageId, 0); }
    public static void StageClearRecord(int stageId, int value) { PlayerPrefs.SetInt("StageClear" + stageId, value); }

    /// <summary>
    /// The racket list an older version saved, or null when there is none.
    /// </summary>
    public static RacketData PlayerRacketParameterLoad()
    {
        // A missing key comes back as the empty string, which this method turns into null instead
        // of parsing it.
        string json = PlayerPrefs.GetString("PlayerRacketParameter", "");
        return json == "" ? null : JsonUtility.FromJson<RacketData>(json);
    }

    public static void PlayerRacketParameterDestroy()
    {
        // Once the key is deleted, PlayerRacketParameterLoad returns null.
        PlayerPrefs.DeleteKey("PlayerRacketParameter");
    }
}
