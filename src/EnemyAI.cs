/*
 * Picks and shapes the return shot of a computer opponent from a static table of opponent
 * profiles. The static constructor fills the shared list `aiPara`, and `Awake` caches its size. A
 * caller sets `EnemyNumber` and calls `AIInstance`, which clamps the index and binds `para`.
 * `AIInstance` must run before `AIThink` or `AimHit`, since both dereference `para`. On each
 * return, `AIThink` rebuilds the seven per-style scores in `aimPoint` from `para`'s weight tables,
 * using rally state, both players' positions and ball height. `AimStyle` then chooses the
 * best-scoring style, and `AimHit` turns that style into a shot vector.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps per-opponent state in instance fields: the chosen profile, the scratch scores and the aim
/// widths. The profile table itself is static and shared by every instance.
/// </summary>
public class EnemyAI : MonoBehaviour {

    /// <summary>
    /// 敵の種類
    /// </summary>
    public enum EnemyStyle
    {
        /// <summary>
        /// The numeric value of each member is also its index into the seven-slot `aimPoint` array
        /// and into each weight row of the profile. Reordering members therefore changes which
        /// weights feed which style.
        /// </summary>
        AimPlayer,//プレイヤー狙い
        OppositeSide,//逆サイド狙い
        CenterAim,//中央狙い
        EdgeAim,//端狙い
        Speed,//速打ち
        Lob,//ロブ
        DropShot,//ドロップ
    }

    public enum MoveStyle
    {
        Wait,//待つ
        CenterMove,//中央キープ
        EgeMove,
    }


    /// <summary>
    /// 	逆サイドの端
    /// （逆サイド狙いのAIが狙うポイントの範囲を逆サイドのギリギリから徐々に広げていく用）
    /// </summary>
    private bool aimSideChenge;

    /// <summary>
    /// 敵番号（初期値）
    /// </summary>
    private int enemyNumber;

    /// <summary>
    /// 敵AIのパラメータ
    /// </summary>
    private int aiParaCount;

    /// <summary>
    /// 選んだ敵AIのパラメータ
    /// </summary>
    [System.NonSerialized]
    public AIParameter para;

    /// <summary>
    /// 敵AIの各パラメータを格納するリスト
    /// </summary>
    public static List<AIParameter> aiPara;

    /// <summary>
    ///　敵の狙いポイント予測結果
    /// </summary>
    private int[] aimPoint = new int[7];

    /// <summary>
    /// 	後陣高さ
    /// </summary>
    private float backLPosition = 1.7f;

    /// <summary>
    /// 中陣高さ
    /// </summary>
    private float middlePositio = 1.5f;

    /// <summary>
    /// 中央の広さ
    /// </summary>
    private float sidePosition = 0.3f;

    /// <summary>
    /// 逆サイドの広さ
    /// </summary>
    private float sideOutPosition = 0.65f;

    /// <summary>
    /// ボールの高さ
    /// </summary>
    private float ballHeight = 1.1f;

    /// <summary>
    /// 	逆サイドの狙い左端
    /// </summary>
    private float aimSidePositionLeft = 0.65f;

    /// <summary>
    ///  逆サイドの狙い右端
    /// </summary>
    private float aimSidePositionRight = 0.65f;

    /// <summary>
    /// 狙いの逆サイド左端
    /// </summary>
    public float AimSidePositionLeft
    {
        // `AimHit` negates this value to get the left bound of its random aim ranges, so it holds
        // a positive distance from the centre line. The default of 0.65 equals `sideOutPosition`.
        get { return aimSidePositionLeft; }
        set { aimSidePositionLeft = value; }
    }

    /// <summary>
    /// 狙いの逆サイド右端
    /// </summary>
    public float AimSidePositionRight
    {
        // Used as-is for the right bound of the random aim ranges in `AimHit`. Together with the
        // left width it sets the span [-Left, Right] that the random-x styles draw from.
        get { return aimSidePositionRight; }
        set { aimSidePositionRight = value; }
    }

    /// <summary>
    /// 逆サイドの端
    /// （逆サイド狙いのAIが狙うポイントの範囲を逆サイドのギリギリから徐々に広げていく用）
    /// </summary>
    public bool AimSidechange
    {
        get { return aimSideChenge; }
        set { aimSideChenge = value; }
    }

    /// <summary>
    /// 選ばれたEnemyの番号（初期値）
    /// </summary>
    public int EnemyNumber
    {
        // Write-only. The value has no effect until `AIInstance` runs, which clamps it into the
        // table range and copies the matching profile into `para`.
        set { enemyNumber = value; }
    }

    /// <summary>
    /// 選ばれたEnemyの最大数
    /// </summary>
    public int AIParaCount
    {
        get { return aiParaCount; }
    }

    /// <summary>
    /// Runs once per component. It needs no ordering against `AIInstance`, because it only reads
    /// the static list.
    /// </summary>
    private void Awake()
    {
        // Touching `aiPara` guarantees the static constructor has already run, so the list is
        // filled and the count reflects every profile entry.
        aiParaCount = aiPara.Count;
    }

    /// <summary>
    /// Binds `para` to one profile. Call it after setting `EnemyNumber` and before any `AIThink` or
    /// `AimHit`, since those read `para` without a null check.
    /// </summary>
    public void AIInstance()
    {
        // Out-of-range numbers are clamped rather than rejected. For example, -3 selects profile
        // 0, and 250 selects the last profile in the list.
        if (enemyNumber < 0)
        {
            enemyNumber = 0;
        }
        else if(enemyNumber >= aiPara.Count)
        {
            enemyNumber = aiPara.Count - 1;
        }

        // `para` refers to the shared list entry, so any change made through it is seen by every
        // opponent that selected the same number.
        para = aiPara[enemyNumber];
    }

    /// <summary>
    /// Builds a score for each of the seven styles by summing weight rows from `para`, then hands
    /// off to `AimStyle` and `AimHit`. `aimStyle` reports the chosen style back to the caller. The
    /// returned vector is whatever `AimHit` produces for that style. Each weight table is indexed
    /// by `para.level - 1`, so level must be at least 1 and within each table's row count. No
    /// weight row may be longer than seven entries, or the accumulation loops step outside
    /// `aimPoint`.
    /// </summary>
    public Vector3 AIThink(int rallyCount, int smashWaitCount, float moveSpeed, Vector3 hitPower,
        Vector3 player1Position, Vector3 player2Position, Vector3 ballPosition, out EnemyStyle aimStyle)
    {
        // A fresh zeroed array on every call keeps scores from previous returns from leaking into
        // this decision.
        aimPoint = new int[7];

        // Only the exact second rally count qualifies. At level 6 or above, that return gets a
        // flat +20 towards the Speed style before any table weights are added.
        if(rallyCount == 2)
        {
            if(para.level >= 6)
            {
                aimPoint[(int)EnemyStyle.Speed] += 20;
            }
        }


        //ラリー数が10以上な
        if (rallyCount >= 10 && smashWaitCount >= 5)
        {
            // Taken only when both conditions hold: rally count of at least 10 and smash-wait
            // count of at least 5. For example, rally 12 with smash-wait 4 still falls to the
            // RallyLessCount row.
            for (int i = 0; i < para.RallyManyCount[para.level - 1].Length; ++i)
            {
                // Each row is added element-wise. Index i lands on the `EnemyStyle` with value i,
                // so a row like {5,0,0,0,0,0,0} favours `AimPlayer` only.
                aimPoint[i] += para.RallyManyCount[para.level - 1][i];
            }
        }
        else
        {
            // The fallback row is used whenever either rally condition fails, so exactly one of
            // the two rally rows contributes on every call.
            for (int i = 0; i < para.RallyLessCount[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.RallyLessCount[para.level - 1][i];
            }
        }

        //player1の位置が-0.3～0.3の範囲内かどうか
        if (-sidePosition < player1Position.x && player1Position.x < sidePosition)
        {
            // The first player counts as central only strictly inside (-0.3, 0.3). An x of exactly
            // 0.3 or -0.3 takes the side row instead.
            for (int i = 0; i < para.Player1Center[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player1Center[para.level - 1][i];
            }
        }
        else
        {
            for (int i = 0; i < para.Player1Side[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player1Side[para.level - 1][i];
            }
        }

        // Depth is judged by absolute z, so either half of the court maps to the same band. Above
        // 1.7 is back, above 1.5 up to 1.7 is middle, and 1.5 or less is front. For example, z =
        // -1.6 picks the middle row.
        if (Mathf.Abs(player1Position.z) > backLPosition)
        {
            for (int i = 0; i < para.Player1Back[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player1Back[para.level - 1][i];
            }
        }
        else if (Mathf.Abs(player1Position.z) > middlePositio)
        {
            for (int i = 0; i < para.Player1Middle[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player1Middle[para.level - 1][i];
            }
        }
        else
        {
            for (int i = 0; i < para.Player1Front[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player1Front[para.level - 1][i];
            }
        }

        //Player2の位置が中
        if (Mathf.Abs(player2Position.x) < sidePosition)
        {
            // The second player's x is split into three bands by absolute value: under 0.3 is
            // centre, under 0.65 is side, and anything from 0.65 outward is side-out. For example,
            // x = -0.5 picks the side row.
            for (int i = 0; i < para.Player2Center[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player2Center[para.level - 1][i];
            }
        }
        else if (Mathf.Abs(player2Position.x) < sideOutPosition)
        {
            // This branch is reached only when |x| is already 0.3 or more, so it covers the band
            // from 0.3 up to but not including 0.65.
            for (int i = 0; i < para.Player2Side[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player2Side[para.level - 1][i];
            }
        }
        else
        {
            // Catches every |x| of 0.65 or more, including positions beyond the aim widths used by
            // `AimHit`.
            for (int i = 0; i < para.Player2SideOut[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player2SideOut[para.level - 1][i];
            }
        }

        // Uses the same back, middle and front thresholds as the first player's depth check,
        // applied to the second player's absolute z.
        if (Mathf.Abs(player2Position.z) > backLPosition)
        {
            for (int i = 0; i < para.Player2Back[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player2Back[para.level - 1][i];
            }
        }
        else if (Mathf.Abs(player2Position.z) > middlePositio)
        {
            for (int i = 0; i < para.Player2Middle[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player2Middle[para.level - 1][i];
            }
        }
        else
        {
            for (int i = 0; i < para.Player2Front[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.Player2Front[para.level - 1][i];
            }
        }

        // Ball height is a single cut at 1.1, and a ball exactly at 1.1 counts as high. Only y is
        // read from `ballPosition`.
        if (ballPosition.y >= ballHeight)
        {
            for (int i = 0; i < para.BallPositionHigh[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.BallPositionHigh[para.level - 1][i];
            }
        }
        else
        {
            for (int i = 0; i < para.BallPositionLow[para.level - 1].Length; ++i)
            {
                aimPoint[i] += para.BallPositionLow[para.level - 1][i];
            }
        }

        // `AimStyle` reads the `aimPoint` just filled, so it must be called after all the
        // accumulation above.
        aimStyle = AimStyle();
        // The chosen style is passed straight through. `moveSpeed` plays no part in the result.
        return AimHit(hitPower, player1Position, player2Position, aimStyle);
    }

    /// <summary>
    /// 狙い方を選ぶ
    /// </summary>
    private EnemyStyle AimStyle()
    {
        // Stays `AimPlayer` unless the loop finds a strictly positive total, because `maxValue`
        // starts at 0.
        EnemyStyle returnStyle = EnemyStyle.AimPlayer;

        // Index of the current best style. It begins at 0, which maps to `AimPlayer`.
        int maxValueNumber = 0;
        // Starting the running maximum at 0 means totals that are all negative leave index 0
        // selected. A total of exactly 0 is treated as a tie and can win a coin flip.
        int maxValue = 0;
        // Combined score for one style: the profile's base preference plus this return's
        // situational score.
        int styleTotal = 0;

        // Loops over the length of `para.aimPoint` but also indexes the seven-slot local array, so
        // the profile's base array must not be longer than seven.
        for (int i = 0; i < para.aimPoint.Length; ++i)
        {
            // For example, a base of 10 plus a situational 25 gives 35 for that style.
            styleTotal = para.aimPoint[i] + aimPoint[i];

            // A strictly higher total always replaces the current best.
            if (maxValue < styleTotal)
            {
                maxValue = styleTotal;
                maxValueNumber = i;
            }
            else if (maxValue == styleTotal)
            {
                // Equal totals are broken by a fair coin, with `Range(0, 2)` returning 0 or 1.
                // Because each later tie gets a fresh flip, a three-way tie picks the last style
                // half the time and each earlier one a quarter of the time.
                int rnd = UnityEngine.Random.Range(0, 2);

                if (rnd == 0)
                {
                    maxValue = styleTotal;
                    maxValueNumber = i;
                }
            }
        }

        // Converts the winning index back to the enum. Any index outside 0–6 keeps the `AimPlayer`
        // default.
        switch (maxValueNumber)
        {
            case (int)EnemyStyle.AimPlayer:
                returnStyle = EnemyStyle.AimPlayer;
                break;
            case (int)EnemyStyle.OppositeSide:
                returnStyle = EnemyStyle.OppositeSide;
                break;
            case (int)EnemyStyle.CenterAim:
                returnStyle = EnemyStyle.CenterAim;
                break;
            case (int)EnemyStyle.EdgeAim:
                returnStyle = EnemyStyle.EdgeAim;
                break;
            case (int)EnemyStyle.Speed:
                returnStyle = EnemyStyle.Speed;
                break;
            case (int)EnemyStyle.Lob:
                returnStyle = EnemyStyle.Lob;
                break;
            case (int)EnemyStyle.DropShot:
                returnStyle = EnemyStyle.DropShot;
                break;
            default:
                break;
        }

        // The returned value is always one of the seven declared styles.
        return returnStyle;
    }

    /// <summary>
    /// 狙うポイントを決める
    /// </summary>
    /// <param name="hitPower">基本的な飛び具合</param>
    /// <param name="player1Position">敵キャラクターの座標</param>
    /// <param name="player2Position">プレイヤーキャラクタの座標</param>
    /// <param name="style">打ち方のタイプ</param>
    public Vector3 AimHit(Vector3 hitPower, Vector3 player1Position, Vector3 player2Position, EnemyStyle style)
    {
        // The cases below mostly build x as a target x minus the hitter's x, so x is an offset
        // from the first player. The z component is either an adjusted `hitPower.z` or a
        // displacement to a fixed target depth. A style not covered by the switch returns the zero
        // vector.
        Vector3 returnVec = Vector3.zero;
        float aimRng = 0;//狙い先
        float targetZPos = 0;//狙い先
        float hitSpeedZ = 0;//ボールの速度上昇量
        float flyUp = 0;//高さ上昇量
        bool backHit = false;//後ろで返すかどうか

        //どっちから返すか
        if (hitPower.z > 0)
        {
            // A positive z in `hitPower` is treated as returning from the back side. That flips
            // the sign of the target depth and of the speed adjustment.
            backHit = true;
        }

        //行き先座標
        targetZPos = -1f;
        // Keeps the target depth on the same sign as `hitPower.z`, so the displacement points the
        // way the shot is already travelling.
        if (backHit)
            targetZPos = 1f;

        //X線上で近いほど、速くなる
        hitSpeedZ = -(Mathf.Abs(player1Position.z) - 1.5f) / 5f;
        // `hitSpeedZ` is -(|z| - 1.5) / 5, negated when returning from the back, so it always
        // pushes in `hitPower`'s z direction when the hitter is deeper than 1.5. For example, |z|
        // = 2.5 gives magnitude 0.2 outward, while |z| = 0.5 gives 0.2 against it and shortens the
        // shot.
        if (backHit)
            hitSpeedZ = -hitSpeedZ;

        // Each case sets some of `aimRng`, `flyUp` and `targetZPos` before building `returnVec`.
        // Values left unset keep their zero defaults.
        switch (style)
        {
            // Aims at x = 0, because the x offset is simply minus the hitter's x.
            case EnemyStyle.CenterAim://中央狙い
                // Uses signed z, so extra height applies only when the hitter stands beyond +2. A
                // hitter at -3 gets no lift here.
                if (2 < player1Position.z)
                {
                    // Lift is (z - 2) / 2, capped at 2. For example, z = 3 gives 0.5, and z = 7 or
                    // more gives the full 2.
                    flyUp = Mathf.Clamp((player1Position.z - 2f) / 2f, 0, 2);
                }
                // Height is the base `hitPower.y` plus lift, and z is the base plus the
                // depth-based speed adjustment.
                returnVec = new Vector3(-player1Position.x, hitPower.y + flyUp, hitPower.z + hitSpeedZ);
                break;

            // Aims inside a band next to one randomly chosen sideline. The band narrows as the
            // profile level rises, so stronger opponents hit closer to the line.
            case EnemyStyle.EdgeAim://端狙い
                if (2 < player1Position.z)
                {
                    flyUp = Mathf.Clamp((player1Position.z - 2f) / 2f, 0, 2);
                }

                // `Range(0, 2)` yields 0 or 1, giving an even chance of the left or the right
                // edge.
                int rnd = UnityEngine.Random.Range(0, 2);
                // The inner boundary of the chosen edge band. The outer boundary is the full aim
                // width on that side.
                float innerEdge = 0;

                if (rnd == 0)
                {
                    // This simplifies to -L + (L / 14)(8 - level). With L = 0.65, level 7 gives
                    // about -0.604, and level 1 gives -0.325, half the width.
                    innerEdge = -AimSidePositionLeft - ((-AimSidePositionLeft / 2) / 7) * (8 - para.level);
                    // The float overload of `Random.Range` includes both ends, so the result lies
                    // in [-L, innerEdge].
                    aimRng = UnityEngine.Random.Range(-AimSidePositionLeft, innerEdge);
                }
                else
                {
                    // The mirror of the left case: R - (R / 14)(8 - level). With R = 0.65 and
                    // level 7, the band is about [0.604, 0.65].
                    innerEdge = AimSidePositionRight - ((AimSidePositionRight / 2) / 7) * (8 - para.level);
                    // Draws within the right band. Both bounds are reachable.
                    aimRng = UnityEngine.Random.Range(innerEdge, AimSidePositionRight);
                }

                // Converts the absolute target x into an offset from the hitter. Height and z
                // follow the same rule as the centre aim.
                returnVec = new Vector3(aimRng - player1Position.x, hitPower.y + flyUp, hitPower.z + hitSpeedZ);
                break;

            // Sends the ball to a fixed depth of ±1 instead of scaling `hitPower.z`. Lift grows
            // with the hitter's distance from the net line.
            case EnemyStyle.Lob://ロブ
                // Any x across the full aim span [-L, R] is possible for a lob.
                aimRng = UnityEngine.Random.Range(-AimSidePositionLeft, AimSidePositionRight);
                // Lift is |z| / 9, so a hitter at z = -2.7 adds 0.3 to the base height, whichever
                // side they are on.
                flyUp = Mathf.Abs(player1Position.z) / 9;
                // z is a displacement. For example, a hitter at -2 returning with positive
                // `hitPower.z` targets +1, giving z = 3.
                returnVec = new Vector3(aimRng - player1Position.x, hitPower.y + flyUp, targetZPos - player1Position.z);
                break;

            // Ignores `hitPower.y` and uses a fixed base height of 2.1. z is `hitPower.z` scaled
            // by 1.5, with no depth adjustment.
            case EnemyStyle.Speed://当て返し
                // Any x across the full aim span can be chosen.
                aimRng = UnityEngine.Random.Range(-AimSidePositionLeft, AimSidePositionRight);
                // Uses signed z with a lower threshold than the other cases, so lift starts beyond
                // +1.7.
                if (1.7f < player1Position.z)
                {
                    // Lift is (z - 1.7) / 1.2, capped at 2. For example, z = 2.3 gives 0.5.
                    flyUp = Mathf.Clamp((player1Position.z - 1.7f) / 1.2f, 0, 2);
                }
                // The profile's power adds more height at one part per 300. A power of 60 adds 0.2
                // on top of any depth-based lift.
                flyUp = flyUp + para.power / 300f;
                // Combining the example values, a hitter at z = 2.3 with power 60 gets a height of
                // 2.1 + 0.5 + 0.2 = 2.8.
                returnVec = new Vector3(aimRng - player1Position.x, 2.1f + flyUp, hitPower.z * 1.5f);
                break;

            // Targets the half of the court away from the second player. Height and z follow the
            // same rule as the centre aim.
            case EnemyStyle.OppositeSide://逆サイド
                // The same depth-based lift as the centre and edge aims: beyond +2, (z - 2) / 2,
                // capped at 2.
                if (2 < player1Position.z)
                {
                    flyUp = Mathf.Clamp((player1Position.z - 2f) / 2f, 0, 2);
                }

                // A second player exactly on x = 0 counts as the right side, so the shot goes
                // left.
                if (player2Position.x >= 0)
                {
                    // Anywhere from the left aim limit up to the centre line, inclusive.
                    aimRng = UnityEngine.Random.Range(-AimSidePositionLeft, 0f);
                }
                else
                {
                    // Anywhere from the centre line out to the right aim limit, inclusive.
                    aimRng = UnityEngine.Random.Range(0f, AimSidePositionRight);
                }
                // The x offset is measured from the hitter, so the ball heads into the half
                // opposite the second player no matter where the hitter stands.
                returnVec = new Vector3(aimRng - player1Position.x, hitPower.y + flyUp, hitPower.z + hitSpeedZ);
                break;

            // Aims straight at the second player's current x. There is no random spread and no
            // lift.
            case EnemyStyle.AimPlayer://プレイヤー狙い
                // Height is exactly `hitPower.y`, and z still gets the depth-based speed
                // adjustment.
                returnVec = new Vector3(player2Position.x - player1Position.x, hitPower.y, hitPower.z + hitSpeedZ);
                break;

            // Like the lob, it sends the ball to a fixed depth, but a much shorter one at ±0.4.
            case EnemyStyle.DropShot://ドロップ
                // Any x across the full aim span can be chosen.
                aimRng = UnityEngine.Random.Range(-AimSidePositionLeft, AimSidePositionRight);
                // Shallow target for a normal return. The sign flips to +0.4 when returning from
                // the back, in the same way as the lob target.
                targetZPos = -0.4f;

                if (backHit)
                    targetZPos = 0.4f;

                // Uses the same |z| / 9 lift as the lob. For example, |z| = 1.8 adds 0.2 to the
                // base height.
                flyUp = Mathf.Abs(player1Position.z) / 9;

                if (flyUp < 0)
                    flyUp = 0;

                // z is the displacement to ±0.4. For example, a hitter at -2 with positive
                // `hitPower.z` gives z = 2.4.
                returnVec = new Vector3(aimRng - player1Position.x, hitPower.y + flyUp, targetZPos - player1Position.z);
                break;

            default:
                break;
        }


        // Returns the offset-style vector built by the chosen case, or zero for an unhandled
        // style.
        return returnVec;
    }

    /// <summary>
    /// UI表示用　敵キャラクターの狙い方のパラメータ
    /// </summary>
    /// <param name="number">敵キャラクター番号</param>
    public static string AimText(int number)
    {
        // Reads the static list directly without the clamping done in `AIInstance`. A number
        // outside the list's range makes the list indexer throw `ArgumentOutOfRangeException`. The
        // instance does not need to be set up first.
        string returnText = aiPara[number].aim.ToString();

        return returnText;
    }

    /// <summary>
    /// UI表示用　敵キャラクターのレベルのパラメータ
    /// </summary>
    /// <param name="number">敵キャラクター番号</param>
    public static string LevelText(int number)
    {
        // Like `AimText`, it indexes the list unclamped and can be called before any opponent is
        // selected. The `level` read here is the same value that picks weight rows in `AIThink`.
        string returnText = aiPara[number].level.ToString();

        return returnText;
    }

    /// <summary>
    /// 敵キャラクター一覧（ランキング順位の低い順）
    /// </summary>
    static EnemyAI()
    {
        // Each entry's position in this list is the number that `EnemyNumber`, `AimText` and
        // `LevelText` index by, so inserting or reordering entries changes which profile each
        // number selects.
        List<AIParameter> list = new List<AIParameter>
        {
            new AIParameter(0, 1, EnemyStyle.CenterAim, 31, 0.5f, 1.3f, 0, 6.78f, 6.55f, 4.27f, 7.64f, 0, "吕曉儒", "Lu Xiaoru", "100位", 10, AIParameter.Country.HongKong, "100th"),
            new AIParameter(1, 1, EnemyStyle.Speed, 32, 0.5f, 1.3f, 32, 6.8f, 6.6f, 4.3f, 7.66f, 0, "アントニオ", "Antonio", "99位", 10, AIParameter.Country.Spain, "99th"),
            new AIParameter(2, 1, EnemyStyle.AimPlayer, 32, 0.5f, 1.4f, 32, 6.81f, 6.65f, 4.34f, 7.68f, 0, "赵立", "Zhao Li", "98位", 10, AIParameter.Country.China, "98th"),
            new AIParameter(3, 1, EnemyStyle.Lob, 33, 0.5f, 1.4f, 33, 6.83f, 6.7f, 4.37f, 7.7f, 0, "ジョシュア", "Joshua", "97位", 11, AIParameter.Country.America, "97th"),
            new AIParameter(4, 1, EnemyStyle.Speed, 34, 0.6f, 1.4f, 34, 6.84f, 6.75f, 4.41f, 7.72f, 0, "ガブリエル", "Gabriel", "96位", 11, AIParameter.Country.Brazil, "96th"),
            new AIParameter(5, 1, EnemyStyle.Lob, 34, 0.6f, 1.5f, 34, 3.86f, 5.47f, 10.66f, 8.64f, 1, "グスターヴァス", "Gustavus", "95位", 11, AIParameter.Country.England, "95th"),
            new AIParameter(6, 1, EnemyStyle.CenterAim, 35, 0.6f, 1.5f, 35, 6.87f, 6.86f, 4.48f, 7.76f, 0, "澤井博文", "Hirofumi Sawai", "94位", 12, AIParameter.Country.Japan, "94th"),
            new AIParameter(7, 1, EnemyStyle.AimPlayer, 35, 0.6f, 1.5f, 35, 6.89f, 6.91f, 4.51f, 7.78f, 0, "オリバー", "Oliver", "93位", 12, AIParameter.Country.Austria, "93rd"),
            new AIParameter(8, 1, EnemyStyle.OppositeSide, 36, 0.6f, 1.6f, 36, 6.9f, 6.96f, 4.55f, 7.8f, 0, "下谷幸治", "Kouji Shimotani", "92位", 12, AIParameter.Country.Japan, "92nd"),
            new AIParameter(9, 2, EnemyStyle.CenterAim, 37, 0.6f, 1.6f, 37, 3.92f, 5.6f, 11.32f, 8.72f, 1, "デニス", "Denis", "91位", 13, AIParameter.Country.Belgium, "91st"),
            new AIParameter(10, 1, EnemyStyle.EdgeAim, 37, 0.6f, 1.7f, 37, 3.93f, 5.63f, 11.49f, 8.74f, 1, "シュブハム", "Shubham", "90位", 13, AIParameter.Country.India, "90th"),
            new AIParameter(11, 1, EnemyStyle.Speed, 38, 0.6f, 1.7f, 38, 6.95f, 7.11f, 4.65f, 7.86f, 0, "アスマン", "Asuman", "89位", 13, AIParameter.Country.Kazakhstan, "89th"),
            new AIParameter(12, 1, EnemyStyle.Lob, 39, 0.6f, 1.7f, 39, 6.96f, 7.16f, 4.69f, 7.88f, 0, "イェンス", "Jens", "88位", 13, AIParameter.Country.Denmark, "88th"),
            new AIParameter(13, 2, EnemyStyle.DropShot, 39, 0.6f, 1.8f, 39, 3.98f, 5.73f, 11.99f, 8.8f, 1, "西本良和", "Yoshikazu Nishikazu", "87位", 14, AIParameter.Country.Japan, "87th"),
            new AIParameter(14, 2, EnemyStyle.AimPlayer, 40, 0.7f, 1.8f, 40, 3.99f, 5.76f, 12.15f, 8.82f, 1, "谢智賢", "Xie Zhixian", "86位", 14, AIParameter.Country.China, "86th"),
            new AIParameter(15, 1, EnemyStyle.OppositeSide, 40, 0.7f, 1.8f, 40, 8.91f, 12.26f, 11.25f, 2.59f, 2, "ディーン", "Dean", "85位", 14, AIParameter.Country.England, "85th"),
            new AIParameter(16, 2, EnemyStyle.CenterAim, 41, 0.7f, 1.9f, 41, 7.02f, 7.36f, 4.82f, 7.96f, 0, "フィリップ", "Philip", "84位", 15, AIParameter.Country.Sweden, "84th"),
            new AIParameter(17, 2, EnemyStyle.EdgeAim, 42, 0.7f, 1.9f, 42, 7.04f, 7.41f, 4.86f, 7.98f, 0, "マイケルC.クラウス", "Michael C. Krause", "83位", 15, AIParameter.Country.Germany, "83rd"),
            new AIParameter(18, 2, EnemyStyle.Speed, 42, 0.7f, 2f, 42, 4.05f, 5.88f, 12.82f, 8.9f, 1, "ダレン", "Darren", "82位", 15, AIParameter.Country.Belarus, "82nd"),
            new AIParameter(19, 2, EnemyStyle.Lob, 43, 0.7f, 2f, 43, 4.07f, 5.92f, 12.98f, 8.92f, 1, "マーティンF.ロス", "Martin F. Roth", "81位", 16, AIParameter.Country.Germany, "81st"),
            new AIParameter(20, 2, EnemyStyle.DropShot, 43, 0.7f, 2f, 43, 4.08f, 5.95f, 13.15f, 8.94f, 1, "アブラムス", "Abrams", "80位", 16, AIParameter.Country.Kazakhstan, "80th"),
            new AIParameter(21, 3, EnemyStyle.AimPlayer, 44, 0.7f, 2.1f, 44, 4.1f, 5.98f, 13.31f, 8.96f, 1, "ヘンリー", "Henry", "79位", 16, AIParameter.Country.Austria, "79th"),
            new AIParameter(22, 2, EnemyStyle.OppositeSide, 45, 0.7f, 2.1f, 45, 9.01f, 13.05f, 12.28f, 2.73f, 2, "アビオラ", "Abiola", "78位", 16, AIParameter.Country.Nigeria, "78th"),
            new AIParameter(23, 2, EnemyStyle.CenterAim, 45, 0.7f, 2.2f, 45, 4.13f, 6.04f, 13.65f, 9f, 1, "タパク", "Tapac", "77位", 17, AIParameter.Country.Ukraine, "77th"),
            new AIParameter(24, 2, EnemyStyle.EdgeAim, 46, 0.7f, 2.2f, 46, 9.04f, 13.27f, 12.58f, 2.76f, 2, "慧君宏霖", "Huijun Wang Lin", "76位", 17, AIParameter.Country.Taipei, "76th"),
            new AIParameter(25, 2, EnemyStyle.Speed, 46, 0.8f, 2.2f, 46, 9.06f, 13.39f, 12.73f, 2.78f, 2, "モーリスボブコナン", "Maurice Bob Konan", "75位", 17, AIParameter.Country.France, "75th"),
            new AIParameter(26, 3, EnemyStyle.Lob, 47, 0.8f, 2.3f, 47, 9.07f, 13.5f, 12.87f, 2.8f, 2, "ヴァレンティン", "Valentin", "74位", 18, AIParameter.Country.Sweden, "74th"),
            new AIParameter(27, 3, EnemyStyle.DropShot, 48, 0.8f, 2.3f, 48, 9.09f, 13.61f, 13.02f, 2.82f, 2, "雷帝", "Lei Di", "73位", 18, AIParameter.Country.Singapore, "73rd"),
            new AIParameter(28, 3, EnemyStyle.AimPlayer, 48, 0.8f, 2.3f, 48, 9.1f, 13.72f, 13.17f, 2.84f, 2, "ダフィーロ", "Данило", "72位", 18, AIParameter.Country.Ukraine, "72nd"),
            new AIParameter(29, 4, EnemyStyle.OppositeSide, 49, 0.8f, 2.4f, 49, 9.12f, 13.84f, 13.32f, 2.86f, 2, "チョパンギュ", "Jo pangyu", "71位", 19, AIParameter.Country.SouthKorea, "71st"),
            new AIParameter(30, 3, EnemyStyle.CenterAim, 50, 0.8f, 2.4f, 50, 9.13f, 13.95f, 13.46f, 2.88f, 2, "ヴィルヘルム", "Wilhelm", "70位", 19, AIParameter.Country.Belgium, "70th"),
            new AIParameter(31, 3, EnemyStyle.EdgeAim, 50, 0.8f, 2.5f, 50, 9.15f, 14.06f, 13.61f, 2.9f, 2, "洪天晴", "Hong Tian Qing", "69位", 19, AIParameter.Country.HongKong, "69th"),
            new AIParameter(32, 4, EnemyStyle.Speed, 51, 0.8f, 2.5f, 51, 6.11f, 18.56f, 10.35f, 8.97f, 3, "アブラハム", "Abraao", "68位", 19, AIParameter.Country.Portugal, "68th"),
            new AIParameter(33, 3, EnemyStyle.Lob, 51, 0.8f, 2.5f, 51, 9.18f, 14.29f, 13.9f, 2.94f, 2, "陳永羿宏", "Chen Yong Yi macro", "67位", 20, AIParameter.Country.Taipei, "67th"),
            new AIParameter(34, 3, EnemyStyle.DropShot, 52, 0.8f, 2.6f, 52, 6.14f, 18.87f, 10.55f, 9.01f, 3, "デビッドヴァンマリア", "David Van Maria", "66位", 20, AIParameter.Country.Germany, "66th"),
            new AIParameter(35, 3, EnemyStyle.AimPlayer, 53, 0.9f, 2.6f, 53, 6.16f, 19.03f, 10.65f, 9.03f, 3, "大浦康介", "Kousuke Oura", "65位", 20, AIParameter.Country.Japan, "65th"),
            new AIParameter(36, 3, EnemyStyle.OppositeSide, 53, 0.9f, 2.6f, 53, 6.17f, 19.19f, 10.76f, 9.05f, 3, "フレッドルガニョン", "Fred Le Gagnon", "64位", 21, AIParameter.Country.France, "64th"),
            new AIParameter(37, 4, EnemyStyle.CenterAim, 54, 0.9f, 2.7f, 54, 6.19f, 19.35f, 10.86f, 9.07f, 3, "ペーター", "Peter", "63位", 21, AIParameter.Country.Denmark, "63rd"),
            new AIParameter(38, 4, EnemyStyle.EdgeAim, 54, 0.9f, 2.7f, 54, 6.2f, 19.5f, 10.96f, 9.09f, 3, "ヤコブ・ヨハネス・リッター", "Jakob Johannes Ritter", "62位", 21, AIParameter.Country.Germany, "62nd"),
            new AIParameter(39, 3, EnemyStyle.Speed, 55, 0.9f, 2.8f, 55, 9.27f, 14.96f, 14.79f, 3.06f, 2, "ポンユンホ", "Bong Yunho", "61位", 22, AIParameter.Country.SouthKorea, "61st"),
            new AIParameter(40, 4, EnemyStyle.Lob, 56, 0.9f, 2.8f, 56, 6.23f, 19.82f, 11.16f, 9.13f, 3, "イムンシク", "Lee Moonsik", "60位", 22, AIParameter.Country.SouthKorea, "60th"),
            new AIParameter(41, 4, EnemyStyle.DropShot, 56, 0.9f, 2.8f, 56, 6.25f, 19.98f, 11.26f, 9.15f, 3, "ブルーノ", "Bruno", "59位", 22, AIParameter.Country.Brazil, "59th"),
            new AIParameter(42, 4, EnemyStyle.AimPlayer, 57, 0.9f, 2.9f, 57, 6.26f, 20.13f, 11.36f, 9.17f, 3, "アエシオ", "Aecio", "58位", 22, AIParameter.Country.Portugal, "58th"),
            new AIParameter(43, 5, EnemyStyle.OppositeSide, 57, 0.9f, 2.9f, 57, 9.83f, 18.75f, 20.24f, 7.39f, 4, "オリバーフォンハルトマン", "Oliver von Hartmann", "57位", 23, AIParameter.Country.Germany, "57th"),
            new AIParameter(44, 4, EnemyStyle.CenterAim, 58, 0.9f, 2.9f, 58, 9.84f, 18.89f, 20.44f, 7.41f, 4, "エルヴィン", "Alvin", "56位", 23, AIParameter.Country.Belarus, "56th"),
            new AIParameter(45, 5, EnemyStyle.EdgeAim, 59, 0.9f, 3f, 59, 9.86f, 19.04f, 20.65f, 7.43f, 4, "杨海峰", "Yang Haifeng", "55位", 23, AIParameter.Country.China, "55th"),
            new AIParameter(46, 4, EnemyStyle.Speed, 59, 1f, 3f, 59, 9.87f, 19.18f, 20.85f, 7.45f, 4, "カンベクグァン", "Kang Baeggwang", "54位", 24, AIParameter.Country.SouthKorea, "54th"),
            new AIParameter(47, 4, EnemyStyle.Lob, 60, 1f, 3.1f, 60, 6.34f, 20.92f, 11.87f, 9.27f, 3, "ロバート", "Robert", "53位", 24, AIParameter.Country.America, "53rd"),
            new AIParameter(48, 5, EnemyStyle.DropShot, 61, 1f, 3.1f, 61, 9.9f, 19.47f, 21.26f, 7.49f, 4, "龐振益", "Pang Zhenyi", "52位", 24, AIParameter.Country.Taipei, "52nd"),
            new AIParameter(49, 5, EnemyStyle.AimPlayer, 61, 1f, 3.1f, 61, 9.92f, 19.61f, 21.46f, 7.51f, 4, "アムン", "Amun", "51位", 25, AIParameter.Country.Egypt, "51st"),
            new AIParameter(50, 5, EnemyStyle.OppositeSide, 62, 1f, 3.2f, 62, 9.93f, 19.75f, 21.67f, 7.53f, 4, "遠藤俊", "Suguru Endo", "50位", 25, AIParameter.Country.Japan, "50th"),
            new AIParameter(51, 5, EnemyStyle.CenterAim, 62, 1f, 3.2f, 62, 9.95f, 19.9f, 21.87f, 7.55f, 4, "武田慶次郎", "Keijiro Takeda", "49位", 25, AIParameter.Country.Japan, "49th"),
            new AIParameter(52, 5, EnemyStyle.EdgeAim, 63, 1f, 3.3f, 63, 9.96f, 20.04f, 22.08f, 7.57f, 4, "ベン・K・バイヤー", "Ben K. Beyer", "48位", 25, AIParameter.Country.Germany, "48th"),
            new AIParameter(53, 5, EnemyStyle.Speed, 64, 1f, 3.3f, 64, 10.08f, 16.82f, 24.64f, 14.29f, 5, "徐海涛", "Xu Haitao", "47位", 26, AIParameter.Country.China, "47th"),
            new AIParameter(54, 5, EnemyStyle.Lob, 64, 1f, 3.3f, 64, 9.99f, 20.33f, 22.48f, 7.61f, 4, "磐田哲也", "Tetsuya Iwata", "46位", 26, AIParameter.Country.Japan, "46th"),
            new AIParameter(55, 5, EnemyStyle.DropShot, 65, 1f, 3.4f, 65, 10.01f, 20.47f, 22.69f, 7.63f, 4, "ジョー・デイヴィッド・ボイト", "Jo David Voigt", "45位", 26, AIParameter.Country.Germany, "45th"),
            new AIParameter(56, 6, EnemyStyle.AimPlayer, 65, 1.1f, 3.4f, 65, 10.12f, 17.16f, 25.33f, 14.35f, 5, "杨超", "Yang Chao", "44位", 27, AIParameter.Country.Singapore, "44th"),
            new AIParameter(57, 6, EnemyStyle.OppositeSide, 66, 1.1f, 3.4f, 66, 10.14f, 17.28f, 25.56f, 14.37f, 5, "武部秀明", "Hideaki Takebe", "43位", 27, AIParameter.Country.Japan, "43rd"),
            new AIParameter(58, 5, EnemyStyle.CenterAim, 67, 1.1f, 3.5f, 67, 10.15f, 17.39f, 25.79f, 14.39f, 5, "セバスチャントーマスセリク", "Sebastian Thomas Celik", "42位", 27, AIParameter.Country.Germany, "42nd"),
            new AIParameter(59, 5, EnemyStyle.EdgeAim, 67, 1.1f, 3.5f, 67, 10.17f, 17.51f, 26.02f, 14.41f, 5, "アゴスティーニョ", "Agostinho", "41位", 28, AIParameter.Country.Portugal, "41st"),
            new AIParameter(60, 5, EnemyStyle.Speed, 68, 1.1f, 3.6f, 68, 10.18f, 17.62f, 26.24f, 14.43f, 5, "水野勝治", "Katuji Mizuno", "40位", 28, AIParameter.Country.Japan, "40th"),
            new AIParameter(61, 6, EnemyStyle.Lob, 68, 1.1f, 3.6f, 68, 10.1f, 21.33f, 23.91f, 7.75f, 4, "ソンミンジョ", "Song Minjo", "39位", 28, AIParameter.Country.SouthKorea, "39th"),
            new AIParameter(62, 6, EnemyStyle.DropShot, 69, 1.1f, 3.6f, 69, 10.21f, 17.85f, 26.7f, 14.47f, 5, "ローランメッドクレメント", "Laurent Med Clement", "38位", 28, AIParameter.Country.France, "38th"),
            new AIParameter(63, 5, EnemyStyle.AimPlayer, 70, 1.1f, 3.7f, 70, 10.13f, 21.62f, 24.32f, 7.79f, 4, "チョンギダム", "Jeong Gidam", "37位", 29, AIParameter.Country.SouthKorea, "37th"),
            new AIParameter(64, 6, EnemyStyle.OppositeSide, 70, 1.1f, 3.7f, 70, 10.14f, 21.76f, 24.53f, 7.81f, 4, "高陳柏林", "High Chen Berlin", "36位", 29, AIParameter.Country.Taipei, "36th"),
            new AIParameter(65, 6, EnemyStyle.CenterAim, 71, 1.1f, 3.7f, 71, 6.61f, 23.76f, 13.7f, 9.63f, 3, "玲瓏軒軒", "Linglong Xuanxuan", "35位", 29, AIParameter.Country.Taipei, "35th"),
            new AIParameter(66, 5, EnemyStyle.EdgeAim, 71, 1.1f, 3.8f, 71, 10.27f, 18.31f, 27.62f, 14.55f, 5, "ファブリスエルボウ", "Fabrice El Bou", "34位", 30, AIParameter.Country.France, "34th"),
            new AIParameter(67, 5, EnemyStyle.Speed, 72, 1.2f, 3.8f, 72, 10.19f, 22.19f, 25.14f, 7.87f, 4, "古畑利明", "Toshiaki Furuhata", "33位", 30, AIParameter.Country.Japan, "33rd"),
            new AIParameter(68, 6, EnemyStyle.Lob, 73, 1.2f, 3.9f, 73, 10.2f, 22.33f, 25.34f, 7.89f, 4, "庞如雅", "Pangruya", "32位", 30, AIParameter.Country.China, "32nd"),
            new AIParameter(69, 6, EnemyStyle.DropShot, 73, 1.2f, 3.9f, 73, 10.32f, 18.65f, 28.3f, 14.61f, 5, "ニコラウス", "Nikolaus", "31位", 31, AIParameter.Country.Sweden, "31st"),
            new AIParameter(70, 6, EnemyStyle.AimPlayer, 74, 1.2f, 3.9f, 74, 10.33f, 18.77f, 28.53f, 14.63f, 5, "古賀誠司", "Seiji Koga", "30位", 31, AIParameter.Country.Japan, "30th"),
            new AIParameter(71, 6, EnemyStyle.OppositeSide, 75, 1.2f, 4f, 75, 10.35f, 18.88f, 28.76f, 14.65f, 5, "江海鹏", "Jiang Haipeng", "29位", 31, AIParameter.Country.HongKong, "29th"),
            new AIParameter(72, 7, EnemyStyle.CenterAim, 75, 1.2f, 4f, 75, 14.61f, 36.38f, 23.75f, 8.27f, 6, "松森祐介", "Yusuke Matsumori", "28位", 31, AIParameter.Country.Japan, "28th"),
            new AIParameter(73, 6, EnemyStyle.EdgeAim, 76, 1.2f, 4.1f, 76, 10.38f, 19.11f, 29.22f, 14.69f, 5, "マリオクリスチャンアルブレヒト", "Mario Christian Albrecht", "27位", 32, AIParameter.Country.Germany, "27th"),
            new AIParameter(74, 6, EnemyStyle.Speed, 76, 1.2f, 4.1f, 76, 14.64f, 36.86f, 24.12f, 8.3f, 6, "平敷茂久", "Shidehisa Hiramaki", "26位", 32, AIParameter.Country.Japan, "26th"),
            new AIParameter(75, 6, EnemyStyle.Lob, 77, 1.2f, 4.1f, 77, 14.66f, 37.1f, 24.3f, 8.32f, 6, "ダニエル", "Daniel", "25位", 32, AIParameter.Country.Brazil, "25th"),
            new AIParameter(76, 6, EnemyStyle.DropShot, 78, 1.2f, 4.2f, 78, 14.67f, 37.34f, 24.49f, 8.34f, 6, "ナシムデマレシャル", "Nassim De Marechal", "24位", 33, AIParameter.Country.France, "24th"),
            new AIParameter(77, 6, EnemyStyle.AimPlayer, 78, 1.3f, 4.2f, 78, 10.44f, 19.57f, 30.14f, 14.76f, 5, "金子道大", "Michihiro Kaneko", "23位", 33, AIParameter.Country.Japan, "23rd"),
            new AIParameter(78, 7, EnemyStyle.OppositeSide, 79, 1.3f, 4.2f, 79, 14.7f, 37.82f, 24.85f, 8.38f, 6, "クリストファーC.サンダー", "Christopher C. Sander", "22位", 33, AIParameter.Country.Germany, "22nd"),
            new AIParameter(79, 6, EnemyStyle.CenterAim, 79, 1.3f, 4.3f, 79, 14.72f, 38.07f, 25.04f, 8.4f, 6, "黄明明", "Huang Mingming", "21位", 34, AIParameter.Country.China, "21st"),
            new AIParameter(80, 6, EnemyStyle.EdgeAim, 80, 1.3f, 4.3f, 80, 14.73f, 38.31f, 25.22f, 8.42f, 6, "アキン", "Akin", "20位", 34, AIParameter.Country.Nigeria, "20th"),
            new AIParameter(81, 6, EnemyStyle.Speed, 81, 1.3f, 4.4f, 81, 14.75f, 38.55f, 25.4f, 8.44f, 6, "ソイジュン", "Seo Yijoon", "19位", 34, AIParameter.Country.SouthKorea, "19th"),
            new AIParameter(82, 7, EnemyStyle.Lob, 81, 1.3f, 4.4f, 81, 14.76f, 38.79f, 25.58f, 8.46f, 6, "張陳承遠", "Zhang Cheng Cheng", "18位", 34, AIParameter.Country.Taipei, "18th"),
            new AIParameter(83, 6, EnemyStyle.DropShot, 82, 1.3f, 4.4f, 82, 14.78f, 39.03f, 25.77f, 8.48f, 6, "冯建平", "Feng Jianping", "17位", 35, AIParameter.Country.China, "17th"),
            new AIParameter(84, 7, EnemyStyle.AimPlayer, 82, 1.3f, 4.5f, 82, 15.79f, 36.2f, 39.4f, 13.5f, 7, "ペドロ", "Pedro", "16位", 35, AIParameter.Country.Brazil, "16th"),
            new AIParameter(85, 7, EnemyStyle.OppositeSide, 83, 1.3f, 4.5f, 83, 14.81f, 39.52f, 26.13f, 8.52f, 6, "エンゲルブレクト", "Engelbrekt", "15位", 35, AIParameter.Country.Sweden, "15th"),
            new AIParameter(86, 7, EnemyStyle.CenterAim, 84, 1.3f, 4.5f, 84, 15.82f, 36.65f, 39.98f, 13.54f, 7, "柴田文雄", "Fumio Shibata", "14位", 36, AIParameter.Country.Japan, "14th"),
            new AIParameter(87, 7, EnemyStyle.EdgeAim, 84, 1.3f, 4.6f, 84, 15.84f, 36.87f, 40.27f, 13.56f, 7, "ラインハルト・T・ヘラー", "Reinhard T. Heller", "13位", 36, AIParameter.Country.Germany, "13th"),
            new AIParameter(88, 6, EnemyStyle.Speed, 85, 1.4f, 4.6f, 85, 15.85f, 37.09f, 40.56f, 13.58f, 7, "アルベルト", "Alberto", "12位", 36, AIParameter.Country.Portugal, "12th"),
            new AIParameter(89, 7, EnemyStyle.Lob, 86, 1.4f, 4.7f, 86, 15.87f, 37.31f, 40.85f, 13.6f, 7, "アブダカル", "Abubakar", "11位", 37, AIParameter.Country.Egypt, "11th"),
            new AIParameter(90, 7, EnemyStyle.DropShot, 86, 1.4f, 4.7f, 86, 14.38f, 35.81f, 57.53f, 16.82f, 8, "ソンサンユン", "Song Sangyun", "10位", 37, AIParameter.Country.SouthKorea, "10th"),
            new AIParameter(91, 7, EnemyStyle.AimPlayer, 87, 1.4f, 4.7f, 87, 14.4f, 36.02f, 57.94f, 16.84f, 8, "アロイス・ロバート・マルティンス", "Alois Robert Martens", "9位", 37, AIParameter.Country.Germany, "9th"),
            new AIParameter(92, 7, EnemyStyle.OppositeSide, 87, 1.4f, 4.8f, 87, 14.41f, 36.23f, 58.35f, 16.86f, 8, "莫克君", "Mok Jun", "8位", 37, AIParameter.Country.China, "8th"),
            new AIParameter(93, 7, EnemyStyle.CenterAim, 88, 1.4f, 4.8f, 88, 15.93f, 38.19f, 42.01f, 13.68f, 7, "牟俊杰", "Mou Junjie", "7位", 38, AIParameter.Country.China, "7th"),
            new AIParameter(94, 6, EnemyStyle.EdgeAim, 89, 1.4f, 4.8f, 89, 15.94f, 38.41f, 42.3f, 13.7f, 7, "ジゾウハムザアニス", "Zizou Hamza Anis", "6位", 38, AIParameter.Country.France, "6th"),
            new AIParameter(95, 7, EnemyStyle.Speed, 89, 1.4f, 4.9f, 89, 14.46f, 36.86f, 59.59f, 16.92f, 8, "谷川健", "Ken Tanigawa", "5位", 38, AIParameter.Country.Japan, "5th"),
            new AIParameter(96, 7, EnemyStyle.Lob, 90, 1.4f, 4.9f, 90, 14.47f, 37.07f, 60.01f, 16.94f, 8, "黎凯杰", "Lai Kaijie", "4位", 39, AIParameter.Country.HongKong, "4th"),
            new AIParameter(97, 7, EnemyStyle.DropShot, 90, 1.4f, 5f, 90, 18.99f, 50.09f, 50.07f, 15.46f, 9, "イスマイルプリンスカーン", "Ismail Prince Khan", "3位", 39, AIParameter.Country.Germany, "3rd"),
            new AIParameter(98, 7, EnemyStyle.AimPlayer, 91, 1.5f, 5f, 91, 19f, 50.39f, 50.41f, 15.48f, 9, "张俊杰", "Zhang Junjie", "2位", 39, AIParameter.Country.China, "2nd"),
            new AIParameter(99, 7, EnemyStyle.OppositeSide, 92, 1.5f, 5f, 92, 19.02f, 50.7f, 50.75f, 15.5f, 9, "ソーレンマルコル", "Thorben Marco Ru", "1位", 40, AIParameter.Country.Germany, "1st"),
        };

        // Assigned once when the type is first used, before `Awake` reads the count. All instances
        // share this one list and its profile objects.
        aiPara = list;
    }
}
