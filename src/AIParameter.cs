using System;

/// <summary>
/// A CPU player: its rank, style and strengths, and the situation tables that EnemyAI.AIThink
/// adds up to choose a shot.
/// </summary>
[Serializable]
public class AIParameter
{
    /// <summary>
    /// The countries, in the order that the flags, the globe's angles and the saved country use.
    /// </summary>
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

    public int EnemyId;                 // 番号(ランキングの低い順)
    public int level;                   // レベル(1～7)
    public EnemyAI.EnemyStyle aim;      // 得意な打ち方
    public int curvePercent;            // カーブをかける確率
    public float moveSpeed;             // ラケットを動かす速さ
    public float distanceGiveUp;        // ラケットを動かさないボーダー
    public float power;                 // 威力ランク
    public float spin;                  // 回転力ランク
    public float control;               // 操作性ランク
    public float stamina;               // 持久力ランク
    public int racketNumber;            // 使うラケット
    public string nameJPN;
    public string nameENG;
    public string rank;
    public string rankEng;
    public Country country;
    /// <summary>
    /// The base score of each style, one slot per EnemyStyle: the player's own style leads.
    /// </summary>
    public int[] aimPoint = new int[7];

    // The situation tables: one row per level, one score per EnemyStyle
    // (AimPlayer, OppositeSide, CenterAim, EdgeAim, Speed, Lob, DropShot).
    // A long rally is finished off; a short one is built up safely.
    public int[][] RallyManyCount = Table(new[] { 0, 5, 5, 5, 10, 0, 0 }, new[] { 5, 10, 0, 15, 25, 0, 10 });
    public int[][] RallyLessCount = Table(new[] { 5, 5, 20, 0, 0, 10, 0 }, new[] { 10, 10, 5, 5, 5, 5, 5 });
    // Where the CPU hits from: the middle opens every angle, a side the cross court, the back a
    // high ball, the front an attack or a drop.
    public int[][] Player1Center = Table(new[] { 5, 5, 10, 0, 0, 5, 0 }, new[] { 10, 10, 0, 10, 5, 0, 5 });
    public int[][] Player1Side = Table(new[] { 0, 10, 10, 0, 0, 5, 0 }, new[] { 0, 15, 0, 10, 5, 5, 0 });
    public int[][] Player1Back = Table(new[] { 0, 0, 10, 0, 0, 15, 0 }, new[] { 0, 5, 5, 0, 0, 15, 0 });
    public int[][] Player1Middle = Table(new[] { 5, 0, 10, 0, 5, 5, 0 }, new[] { 5, 10, 0, 5, 10, 0, 5 });
    public int[][] Player1Front = Table(new[] { 0, 0, 5, 0, 10, 0, 5 }, new[] { 0, 5, 0, 5, 20, 0, 15 });
    // Where the player stands: away from the middle the open side is aimed at, far back a drop,
    // close in a lob or a fast ball.
    public int[][] Player2Center = Table(new[] { 0, 0, 10, 5, 0, 0, 0 }, new[] { 0, 5, 0, 15, 5, 0, 5 });
    public int[][] Player2Side = Table(new[] { 5, 5, 10, 0, 0, 0, 0 }, new[] { 0, 15, 0, 5, 5, 0, 0 });
    public int[][] Player2SideOut = Table(new[] { 0, 10, 10, 0, 0, 0, 0 }, new[] { 0, 25, 0, 10, 5, 0, 0 });
    public int[][] Player2Back = Table(new[] { 0, 0, 5, 0, 0, 0, 5 }, new[] { 0, 5, 0, 0, 0, 0, 20 });
    public int[][] Player2Middle = Table(new[] { 5, 0, 5, 0, 0, 5, 0 }, new[] { 5, 5, 0, 5, 5, 0, 5 });
    public int[][] Player2Front = Table(new[] { 0, 0, 5, 0, 0, 10, 0 }, new[] { 10, 0, 0, 0, 10, 15, 0 });
    // A high ball is smashed; a low one is lifted safely.
    public int[][] BallPositionHigh = Table(new[] { 0, 0, 5, 0, 10, 0, 0 }, new[] { 5, 0, 0, 5, 25, 0, 0 });
    public int[][] BallPositionLow = Table(new[] { 0, 0, 10, 0, 0, 10, 5 }, new[] { 0, 5, 5, 5, 0, 5, 10 });

    /// <summary>
    /// The arguments in the roster's order: EnemyId (its list position), level (1 to 7), aim,
    /// curvePercent (31 to 92, a percentage), moveSpeed (0.5 to 1.5), distanceGiveUp (1.3 to 5),
    /// aimNumber (unread), stamina, power, spin and control ranks (on the racket ranks' scales),
    /// racketNumber (0 to 9), nameJPN, nameENG, rank, serveLevel (unread), country and rankEng.
    /// </summary>
    public AIParameter(int enemyId, int level, EnemyAI.EnemyStyle aim, int curvePercent, float moveSpeed, float distanceGiveUp, int aimNumber,
        float stamina, float power, float spin, float control, int racketNumber, string nameJPN, string nameENG, string rank, int serveLevel,
        Country country, string rankEng)
    {
        this.EnemyId = enemyId;
        this.level = level;
        this.aim = aim;
        this.curvePercent = curvePercent;
        this.moveSpeed = moveSpeed;
        this.distanceGiveUp = distanceGiveUp;
        this.stamina = stamina;
        this.power = power;
        this.spin = spin;
        this.control = control;
        this.racketNumber = racketNumber;
        this.nameJPN = nameJPN;
        this.nameENG = nameENG;
        this.rank = rank;
        this.country = country;
        this.rankEng = rankEng;
        aimPoint[(int)aim] = 20;
    }

    /// <summary>
    /// Seven rows, from the level 1 scores to the level 7 ones in even steps.
    /// </summary>
    static int[][] Table(int[] level1, int[] level7)
    {
        int[][] rows = new int[7][];
        for (int level = 0; level < 7; level++)
        {
            rows[level] = new int[level1.Length];
            for (int i = 0; i < level1.Length; i++)
            {
                rows[level][i] = level1[i] + (level7[i] - level1[i]) * level / 6;
            }
        }
        return rows;
    }

    /// <summary>
    /// How a CPU of the level plays, for the debug panel.
    /// </summary>
    public static string LevelPlayStyle(int level)
    {
        string[] styles =
        {
            "Lv1: safe returns to the middle",
            "Lv2: safe returns, some angles",
            "Lv3: angles and lobs",
            "Lv4: aims away from the player",
            "Lv5: attacks high balls",
            "Lv6: fast attacks early in the rally",
            "Lv7: finishes long rallies with smashes and drops",
        };
        return styles[level - 1];
    }
}
