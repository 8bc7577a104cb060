using System;

/// <summary>
/// A CPU player: its rank, style and strengths, and the AI's situation tables.
/// </summary>
[Serializable]
public class AIParameter
{
    public enum Country
    {
        Japan,
        China,
        HongKong,
        Taipei,
        SouthKorea,
        Singapore,
        India,
        Kazakhstan,
        Egypt,
        Nigeria,
        Germany,
        France,
        England,
        Spain,
        Portugal,
        Austria,
        Belgium,
        Denmark,
        Sweden,
        Belarus,
        Ukraine,
        America,
        Brazil,
    }

    public int EnemyId;
    public int level;
    public EnemyAI.EnemyStyle aim;
    public int curvePercent;
    public float moveSpeed;
    public float distanceGiveUp;
    public float power;
    public float spin;
    public float control;
    public float stamina;
    public int racketNumber;
    public string nameJPN;
    public string nameENG;
    public string rank;
    public string rankEng;
    public Country country;
    public int[] aimPoint = new int[0];

    public int[][] RallyManyCount = new int[0][];
    public int[][] RallyLessCount = new int[0][];
    public int[][] Player1Center = new int[0][];
    public int[][] Player1Side = new int[0][];
    public int[][] Player1Back = new int[0][];
    public int[][] Player1Middle = new int[0][];
    public int[][] Player1Front = new int[0][];
    public int[][] Player2Center = new int[0][];
    public int[][] Player2Side = new int[0][];
    public int[][] Player2SideOut = new int[0][];
    public int[][] Player2Back = new int[0][];
    public int[][] Player2Middle = new int[0][];
    public int[][] Player2Front = new int[0][];
    public int[][] BallPositionHigh = new int[0][];
    public int[][] BallPositionLow = new int[0][];

    public AIParameter(int enemyId, int level, EnemyAI.EnemyStyle aim, int curvePercent, float moveSpeed, float distanceGiveUp, int aimNumber,
        float power, float spin, float control, float stamina, int racketNumber, string nameJPN, string nameENG, string rank, int serveLevel,
        Country country, string rankEng)
    {
    }

    public static string LevelPlayStyle(int level) { return ""; }
}
