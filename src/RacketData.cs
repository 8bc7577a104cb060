/*
 * Holds the racket catalogue and the stats of the racket currently in use. The fixed table
 * racketModlData is the source most callers index by racket number, and the unlock arrays run
 * parallel to it. The static id, name and rank fields are a single shared "current racket" slot:
 * RacketModelManager.Start and RacketSelectManager.SelectAction copy a table entry into them.
 * RacketData instances carry serialized parallel lists (as returned by
 * SaveData.PlayerRacketParameterLoad), and the RacketLoad methods read one entry and also
 * overwrite the shared slot. RacketModelData is a plain record for one table row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ラケットデータ
/// </summary>
[System.Serializable]
public class RacketData
{
    /// <summary>
    /// Serialized lists that are read in parallel: the same racketNumber index picks the ID, names
    /// and four ranks of one racket, so the lists must keep equal lengths and order.
    /// </summary>
    public List<int> racketIDList;
    public List<string> nameList;       // 表示する名前
    public List<string> nameEngList;    // 表示する名前の英語
    public List<float> powerRankList;   // 威力ランク
    public List<float> spinRankList;    // 回転力ランク
    public List<float> staminaRankList; // 持久力ランク
    public List<float> controlRankList; // 操作性ランク
    public List<int> purchaseID;        // 購入IDの紐付け
    public List<int> modelNumber;       // モデル番号

    /// <summary>
    /// Static, so it is shared by every RacketData instance and every scene; NonSerialized keeps it
    /// out of the serialized list data. Each RacketLoad method and the copies in
    /// RacketModelManager.Start and RacketSelectManager.SelectAction write here.
    /// </summary>
    [System.NonSerialized] public static int id;    // id
    [System.NonSerialized] public static string name;    // 表示する名前
    [System.NonSerialized] public static string nameEng; // 表示する名前の英語
    /// <summary>
    /// Ranks start at 1 rather than 0, so stats read before any racket is loaded are not zero.
    /// </summary>
    [System.NonSerialized] public static float powerRank = 1;  // 威力ランク
    [System.NonSerialized] public static float spinRank = 1;   // 回転力ランク
    [System.NonSerialized] public static float staminaRank = 1;    // 持久力ランク
    [System.NonSerialized] public static float controlRank = 1;    // 操作性ランク

    /// <summary>
    /// Meter denominators in RacketSelectManager.TextWrite: PowerMaxRank scales both the power and
    /// the spin meters, and StaminaMaxRank scales both the stamina and the control meters.
    /// </summary>
    [System.NonSerialized] public static readonly float PowerMaxRank = 60;    // 威力ランク
    [System.NonSerialized] public static readonly float StaminaMaxRank = 20;    // 持久力ランク

    /// <summary>
    /// Ten entries indexed from 0, with racketID running 1 to 10, so index i holds ID i+1.
    /// SaveData.PlayerSelectRacket stores the index, and UnLockNumber and UnLockNumberStage are
    /// read with the same index. Every entry passes 0 for getType and purchaseVolume.
    /// </summary>
    public static RacketModelData[] racketModlData = new RacketModelData[10]
    {
        new RacketModelData(1, "クラシカルペン", "ClassicalPen", 11.57f, 7.7f, 6.75f, 7.6f, 0, 0),      // 収集ラケット１（1～1000）
        new RacketModelData(2, "コモン1200", "Comon1200", 8.45f, 26.25f, 3.75f, 8.5f, 0, 0),            // 収集ラケット２（1001～2000）
        new RacketModelData(3, "タフフレームFL", "ToughFrameFL", 21.71f, 23.625f, 8.65f, 2.25f, 0, 0),    // 収集ラケット３（2001～4000）
        new RacketModelData(4, "スピードAN", "SpeedAN", 29.12f, 17.15f, 5.6f, 8.3f, 0, 0),               // 収集ラケット４（4001～5500）
        new RacketModelData(5, "シールドカーボンAN", "ShieldCarbonAN", 26.78f, 31.675f, 9.15f, 6.5f, 0, 0),     // 収集ラケット５（5501～7000）
        new RacketModelData(6, "シェーク2000ST", "Shake2000", 22.1f, 35.175f, 9.25f, 13.2f, 0, 0),      // 収集ラケット６（7001～8000）
        new RacketModelData(7, "ハイスピード20", "HighSpeed20", 42.9f, 28.7f, 13.5f, 6.8f, 0, 0),    // 収集ラケット７（8001～9000）
        new RacketModelData(8, "ワールド・パフォーマンス", "World・Performance", 39.52f, 43.75f, 14.5f, 11.8f, 0, 0),  // 収集ラケット８（9001～10000）
        new RacketModelData(9, "MIYABI 15 FL", "MIYABI 15 FL", 37.7f, 61.25f, 13f, 15f, 0, 0),      // 収集ラケット９（10001～11500）
        new RacketModelData(10, "シューティングスターST", "ShootingStarST", 50.7f, 50.75f, 17.5f, 13.5f, 0, 0),   // 収集ラケット１０（11501～13000

    };

    // 解放条件人数
    public static int[] UnLockNumber = new int[10] { 0, 10, 25, 35, 50, 60, 70, 80, 90, 100};

    // 解放条件ステージ
    public static int[] UnLockNumberStage = new int[10] { 0, 55, 120, 210, 340, 420, 550, 680, 790, 910};
    /// <summary>
    /// ラケットデータコンストラクタ
    /// </summary>
    /// <param name="racketIDList"></param>
    /// <param name="nameList"></param>
    /// <param name="nameEngList"></param>
    /// <param name="powerRankList"></param>
    /// <param name="spinRankList"></param>
    /// <param name="staminaRankList"></param>
    /// <param name="controlRankList"></param>
    /// <param name="modelNumber"></param>
    public RacketData(List<int> racketIDList, List<string> nameList, List<string> nameEngList, List<float> powerRankList, List<float> spinRankList, List<float> staminaRankList, List<float> controlRankList, List<int> modelNumber)
    {
        // Stores the list references as given, so later changes to those lists show through this
        // instance. purchaseID is not a constructor parameter.
        this.racketIDList = racketIDList;
        this.nameList = nameList;
        this.nameEngList = nameEngList;
        this.powerRankList = powerRankList;
        this.spinRankList = spinRankList;
        this.staminaRankList = staminaRankList;
        this.controlRankList = controlRankList;
        this.modelNumber = modelNumber;
    }

    /// <summary>
    /// ラケットのIDを読み込む
    /// </summary>
    /// <param name="racketNumber"></param>
    /// <returns></returns>
    public int RacketLoadID(int racketNumber)
    {
        // Like the other RacketLoad methods, it reads one list entry, stores it in the shared
        // static field, and returns it. An index outside the list throws
        // ArgumentOutOfRangeException, and a list left null throws NullReferenceException.
        id = racketIDList[racketNumber];

        return id;
    }

    /// <summary>
    /// ラケットの名前を読み込む
    /// </summary>
    /// <param name="racketNumber"></param>
    /// <returns></returns>
    public string RacketLoadName(int racketNumber)
    {
        name = nameList[racketNumber];

        return name;
    }

    /// <summary>
    /// ラケットの名前英語を読み込む
    /// </summary>
    /// <param name="racketNumber"></param>
    /// <returns></returns>
    public string RacketLoadNameEng(int racketNumber)
    {
        nameEng = nameEngList[racketNumber];

        return nameEng;
    }

    /// <summary>
    /// ラケットの威力ランクを読み込む
    /// </summary>
    /// <param name="racketNumber"></param>
    /// <returns></returns>
    public float RacketLoadPowerRank(int racketNumber)
    {
        // Calling this replaces the powerRank value that RacketModelManager.Start or SelectAction
        // copied from racketModlData.
        powerRank = powerRankList[racketNumber];

        return powerRank;
    }

    /// <summary>
    /// ラケットの回転力ランクを読み込む
    /// </summary>
    /// <param name="racketNumber"></param>
    /// <returns></returns>
    public float RacketLoadSpinRank(int racketNumber)
    {
        spinRank = spinRankList[racketNumber];

        return spinRank;
    }

    /// <summary>
    /// ラケットの持久力ランクを読み込む
    /// </summary>
    /// <param name="racketNumber"></param>
    /// <returns></returns>
    public float RacketLoadStaminaRank(int racketNumber)
    {
        staminaRank = staminaRankList[racketNumber];

        return staminaRank;
    }

    /// <summary>
    /// ラケットの操作性ランクを読み込む
    /// </summary>
    /// <param name="racketNumber"></param>
    /// <returns></returns>
    public float RacketLoadControlRank(int racketNumber)
    {
        controlRank = controlRankList[racketNumber];

        return controlRank;
    }
}

/// <summary>
/// ラケットモデルデータ
/// </summary>
public class RacketModelData
{
    /// <summary>
    /// Instance fields, unlike RacketData's statics, so each row of racketModlData keeps its own
    /// copy of these values.
    /// </summary>
    public int racketID;    // ラケットのID
    public string name;    // 表示する名前
    public string nameEng; // 表示する名前(英語)
    public float power;    // 威力
    public float spin;   //　回転力
    public float stamina;    // 持久力ランク
    public float control;    // 操作性ランク
    public int getType;     // 取得タイプ
    public int purchaseVolume;  // 取得数

    /// <summary>
    /// ラケットデータコンストラクタ
    /// </summary>
    /// <param name="racketID">ラケットID</param>
    /// <param name="name">名前</param>
    /// <param name="nameEng">名前(英語)</param>
    /// <param name="power">威力</param>
    /// <param name="spin">回転力</param>
    /// <param name="stamina">持久力</param>
    /// <param name="control">操作性</param>
    /// <param name="getType">取得タイプ</param>
    /// <param name="purchaseVolume">購入したらもらえる量</param>
    public RacketModelData(int racketID, string name, string nameEng, float power, float spin, float stamina, float control, int getType, int purchaseVolume = 0)
    {
        this.racketID = racketID;
        this.name = name;
        this.nameEng = nameEng;
        this.power = power;
        this.spin = spin;
        this.stamina = stamina;
        this.control = control;
        this.getType = getType;
        // purchaseVolume defaults to 0 when the caller omits it.
        this.purchaseVolume = purchaseVolume;
    }
}
