/*
 * Turns pointer drags into racket movement and shots for one racket, or takes shot power from AI
 * parameters when playerAI is set. MoveCheck puts the racket where a camera ray meets the
 * layer-masked surface. PowerCalculation keeps a five-frame history of racket movement, derives
 * addPower from it, and widens or restores the collider. PlayerRacketHit then turns addPower, the
 * ball position and the stamina-based stats of RacketBase into resultPower, spin and curve values
 * on the ball. AIHit fills resultPower from the AI's choice instead, and PlayerRacketHit runs an
 * optional action just before hitting. After a hit, LateUpdate reports the shot once to the
 * opposing racket, and CurveCalculation keeps bending the ball from later racket moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class PlayerRacket : RacketBase {
    //--------------プレイヤーのラケットに使用するスクリプト------------

    [Header("----------PlayerRacket----------")]
    [SerializeField] protected EnemyRacket enemy;                     //相手のラケットコントローラー
    [SerializeField] private CameraMove mainCamea;                    //カメラコントローラー
    [SerializeField] private BoundMark boundMark;                     //予測地点印コントローラー
    protected GameControllerBase gameControllerBase;                  //メインコントローラー
    private GameObject modelChild;                                    //モデルの子オブジェクトのtransform
    [SerializeField] private LayerMask layerMask;                     //ヒットの条件のレイヤー情報
    protected bool backHit;                                           //ラケットが後ろに(データ上)戻ってヒット
    private int hitNumber;                                            //ヒットしたショット番号
    [SerializeField] private bool isCurve;                            //カーブがかかった状態かどうか
    private float hitAngle;                                           //ヒット時の角度
    private float curveAngle;                                         //カーブがかかっている時の角度
    protected EnemyAI ai;                                             //AIテキストコントローラー
    public int aiNumber;                                              //AIの番号
    protected static int aiNumberCheck = 0;                           //前回のAIの番号を保持
    protected float distanceGiveUp;                                   //AIがラケットを動かさないボーダー
    protected bool moveGive;                                          //AIがラケットを動かさないか
    protected int curvePercent;                                       //AIのカーブをかける確率
    public bool servePosCheck;                                        //サーブポジションを確認するフラグ
    protected static bool aiCheck;                                    //AIがサーブを打つかどうか

    [SerializeField] protected bool playerAI;                         //ラケットを操作するのがプレイヤーかAIどうか

    protected float defaltZPosition = 1.5f;                           //ラケットのz座標好きまでの距離
    protected float defalsYPosition = 1.1f;                           //ラケットのy座標だよ
    [SerializeField] protected float smashdefalsZPosition = 1.5f;     //スマッシュ可能なz座標
    [SerializeField] protected float smashdefalsYPosition = 0.5f;     //スマッシュ可能なy座標

    protected Vector3 racketPosition = Vector3.zero;                  //ラケットのワールド座標
    protected float moveToPosX;                                       //AIがラケットを動かすX座標
    protected float moveTime;                                         //ラケットを進める速度
    /// <summary>
    /// Position at the start of the current MoveCheck, so racketPosition minus this is one move
    /// step; PlayerRacketHit also measures the swing angle from it.
    /// </summary>
    protected Vector3 oldPosition = Vector3.zero;                     //ラケットのだいたい前フレームでの座標
    private Vector3 difference = Vector3.zero;                       //ラケットの移動量
    /// <summary>
    /// Last five movement steps, newest at index 0 and oldest at index 4; PowerCalculation shifts
    /// them on each call and clears them when the button goes down or up.
    /// </summary>
    private Vector3[] racketPosSave = new Vector3[5];                 //ラケットのフレーム毎の座標を保存する配列

    [SerializeField, Space(10)] private Vector3 servePower = Vector3.zero;                           //サーブの追加のちから
    [SerializeField] protected Vector3 hitPower = Vector3.zero;                                      //サーブ以外の打つ時のちから
    [SerializeField] private Vector3 normalHitPower = Vector3.zero;                                  //サーブ以外のスマッシュを打たない時のちから
    [SerializeField] protected Vector3 addPower = Vector3.zero;                                      //移動量から求めるちから
    [SerializeField] private float mathfPower = 10f;                                                //移動量から、追加のちからを求める時の倍率
    [SerializeField, Space(10)] protected float mathRotate = 10f;                                    //ラケットの回転量を求める時の倍率
    [SerializeField] private float dropShotChengePos = -1.7f;                                        //スマッシュからドライブに打つ切り替えのZの位置
    [SerializeField, Space(20)] public int powerMathf = 100;                                         //スマッシュにならない時のパワー設定値
    [SerializeField] public int smashMathf = 1000;                                                   //スマッシュしたときのパワー
    [SerializeField] public int fastAddMathf = 150;                                                  //ドライブの時のパワー
    [SerializeField] public int serveTossAddMathf = 85;                                              //サーブでトスをあげた時おのパワー
    [SerializeField] public int serveAddMathf = 150;                                                 //サーブでトスをあげない時のパワー
    [SerializeField, Space(20)] public int middleShotMathf = 100;                                    //ミドル時のZ位置に補正のかかるパワー
    [SerializeField] public int depthShotMathf = 100;                                                //ディープ時のZ位置に補正のかかるパワー

    /// <summary>
    /// Racket position at the last player hit; CurveCalculation measures later racket movement from
    /// here, and StartSet resets it to zero.
    /// </summary>
    private Vector3 curveCheckStartPosition = Vector3.zero;                                          //角度チェック時の角度取得を開始する座標

    // AIの関連
    [Header("AI設定")]
    public EnemyAI.EnemyStyle aiStyle = EnemyAI.EnemyStyle.CenterAim;                                //AIが打つ時のスタイルを格納
    [SerializeField] protected Vector3 aiServePower = Vector3.zero;                                  //AIのラケットのベースの移動量
    [SerializeField] protected Vector3 aiHitPower = Vector3.zero;                                    //AIのラケットのベースの移動量
    protected Vector3 moveFromPos = Vector3.zero;                                                    //ラケットを動かす直線の開始点地
    public float moveSpeed = 1f;                                                                    //ラケットを動かす直線の速度

    //コンポーネントのプロパティ
    public Vector3 NowRacketPosition {
        get {
            return racketPosition;
        }
        set {
            racketPosition = value;
        }
    }

    public int GetHitNumber {
        get {
            return hitNumber;
        }
    }

    //開始時に呼び出す
    protected override void Start() {
        RacketTouchGripSet();
        // Collider defaults are captured before any swing, so PowerCalculation and CollideBackSize
        // can enlarge the box and then put it back to exactly these values.
        defaultCenterPosition = colldeCenterObject.transform.localPosition;     //当たり判定の初期位置を設定
        defaultCollidePosition = collidePosition;                               //当たり判定の大きさを設定
        racketPosition = startRacketPosition;                                   //ラケットの初期位置を設定
        if (GameControllerBase.IsDebug) {
            IsCurveToggleChenge(isCurve);
        }
        for (int j = 0; j < racketPosSave.Length; j++) {
            racketPosSave[j] = Vector3.zero;
        }
        // Runs after the collider defaults are saved; RacketBase.Start derives maximum stamina and
        // the control, power and spin stats.
        base.Start();
        // modelChild is only assigned through this out argument, and VerticalRotation in Update
        // tilts it, so Update depends on Start having run.
        RacketModelManager.Instance.RacketModelSet(SaveData.PlayerSelectRacket, RacketModel, out modelChild);
    }

    //Update相当の処理
    protected virtual void Update() {
        VerticalRotation();
    }

    //Update相当の処理の後に呼び出す
    protected virtual void LateUpdate() {
        // ballHitCheck and ballHitPos are set by PlayerRacketHit. The check waits until the ball
        // has left the hit point, then hands direction, hit point, power and shot number to the
        // opposing racket once and clears the flag.
        if (ballHitCheck) {
            ballPosCheck = ball.transform.position - ballHitPos;
            if (ballPosCheck.x + ballPosCheck.y + ballPosCheck.z != 0f) {
                enemy.MoveCheck(ballPosCheck, ballHitPos, resultPower, hitNumber);
                ballHitCheck = false;
            }
        }
    }

    //ラケットのパラメータをセット
    protected void RacketParaSet() {
        powerRank = RacketData.powerRank;
        spinRank = RacketData.spinRank;
        staminaRank = RacketData.staminaRank;
        controlRank = RacketData.controlRank;
    }

    //ラケットをタッチした時の移動
    protected void MoveCheck() {
        if (Input.touchCount > 0) {
            // A touch that starts over a UI element is ignored before oldPosition is updated, so
            // the racket is not moved that frame and oldPosition keeps its previous value.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
                return;
            }
        }
        oldPosition = transform.position;
        if (Input.GetMouseButton(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)) {
                float x = hit.point.x;
                // A hit outside the z range -5 to -0.05 has x recomputed where the line from the
                // camera through the hit point crosses z = -0.05. Example: camera at x 0, z -8 and
                // hit at x 2, z 1 give rate 7.95 / 9 ≈ 0.883 and x ≈ 1.77.
                if (hit.point.z < -5f || -0.05f < hit.point.z) {
                    float rate = (-0.05f - mainCamea.transform.position.z) / (hit.point.z - mainCamea.transform.position.z);
                    x = mainCamea.transform.position.x + (hit.point.x - mainCamea.transform.position.x) * rate;
                }
                // Height is fixed to the start height and depth is clamped to -5 to -0.05, so the
                // racket stays in that band whatever the ray hits.
                racketPosition = new Vector3(x, startRacketPosition.y, Mathf.Clamp(hit.point.z, -5, -0.05f));
            }
        }
        transform.position = racketPosition;
    }

    //AIのラケット移動
    public void AIMoveCheck(Vector3 movePos, Vector3 hitPos) {
        //ラケットを一定距離操作したら打ち返さない
        moveGive = false;

        //直線の出し方
        float r = (transform.position.z - ball.transform.position.z) / movePos.z;
        float calculationPos = hitPos.x + movePos.x * r;
        Vector3 vecLand = new Vector3(calculationPos, 0, hitPos.z + movePos.z * r);

        //追加の移動量が作動限界を超えた場合「が」止まるようにする
        if (Mathf.Abs(calculationPos - transform.position.x) > distanceGiveUp) {
            moveGive = true;
            return;
        }

        //ラケットを移動させる
        moveToPosX = vecLand.x;
        // moveFromPos and a zeroed moveTime mark the start of a move from the current position
        // toward moveToPosX.
        moveFromPos = transform.position;
        moveTime = 0f;
    }

    //ボールが球に当たったら回転
    protected void VerticalRotation() {
        // Tilts the model child about x by 30 degrees per unit of depth from z -1.5, clamped to
        // ±30, and keeps its other two angles. Example: z -1.0 gives 0.5 × 30 = 15 degrees, while
        // z -0.2 would give 39 and is clamped to 30. The local hitAngle hides the field of that
        // name, which this method leaves untouched.
        float dif = transform.position.z - (-1.5f);
        float hitAngle = 30;
        hitAngle *= dif;
        hitAngle = Mathf.Clamp(hitAngle, -30f, 30f);
        modelChild.transform.localRotation = Quaternion.Euler(new Vector3(hitAngle, modelChild.transform.localEulerAngles.y, modelChild.transform.localEulerAngles.z));
    }

    //ラケットのパワーの計算
    public void PowerCalculation() {
        //移動量ののうち、素振りの計算
        Vector3 resultRacketMovement = racketPosition - oldPosition;

        //素振りの終わりを検知
        // Stays true only when every saved frame moved backward.
        bool isBackHit = true;
        //保存した5フレーム分の移動量をずらす
        for (int i = 0; i < racketPosSave.Length; i++) {
            // Shifts every step one slot older, dropping index 4, and the last pass stores this
            // move's step at index 0. Example: steps a, b, c, d, e at 0..4 become new, a, b, c, d.
            if (i < racketPosSave.Length - 1) {
                racketPosSave[racketPosSave.Length - i - 1] = racketPosSave[racketPosSave.Length - i - 2];
            } else {
                racketPosSave[racketPosSave.Length - i - 1] = resultRacketMovement;
            }
            // Each slot is tested after it is written, so the new step counts too.
            if (racketPosSave[racketPosSave.Length - i - 1].z >= 0) {
                isBackHit = false;
            }
        }
        //素振りの時をフラグを立てる
        backHit = isBackHit;

        //タッチした時に配列をリセット
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) {
            // The reset comes after backHit is set, so a press or release still reports the old
            // history on this call but leaves difference and addPower at zero.
            for (int i = 0; i < racketPosSave.Length; i++) {
                racketPosSave[racketPosSave.Length - i - 1] = Vector3.zero;
            }
        }

        //保存した移動量の内トータルの移動量を計算
        difference = Vector3.zero;
        // difference takes y and z from the step with the largest |z|, the earliest one on ties,
        // and x from the newest step; a history with no z movement leaves it zero. addPower then
        // scales it: difference x 0.01, z 0.05 and mathfPower 10 give x 0.1 and z (0.05 + 0.02) ×
        // 10 = 0.7, so sideways motion counts twice toward forward force.
        for (int i = 0; i < racketPosSave.Length; i++) {
            if (Mathf.Abs(racketPosSave[i].z) > Mathf.Abs(difference.z)) {
                difference = new Vector3(racketPosSave[0].x, racketPosSave[i].y, racketPosSave[i].z);
            }
        }

        //トータルの移動量を元に追加する力を計算
        addPower = new Vector3(difference.x * mathfPower, 0, (Mathf.Abs(difference.z) + Mathf.Abs(difference.x) * 2) * mathfPower);

        //フォアのヒットの場合のみ
        if (difference.z > 0) {
            if (!collideSizeChenge)                                                                                                                //当たり判定がフラグで変更されていない場合
            {
                // A forward swing moves the box centre .85 toward negative z and lengthens the box
                // by 1.7. The face at centre + size/2 therefore stays put, and the opposite face
                // reaches 1.7 further toward negative z. collideSizeChenge makes this happen once
                // per swing.
                colldeCenterObject.transform.localPosition = new Vector3(defaultCenterPosition.x, defaultCenterPosition.y, defaultCenterPosition.z - .85f);       //フォアのヒット時とバックのヒット時の当たり判定の大きさの違いを変更
                collidePosition = new Vector3(defaultCollidePosition.x, defaultCollidePosition.y, defaultCollidePosition.z + 1.7f);
                collideSizeChenge = true;                                                                                                          //当たり判定のずれがあることをフラグで知らせる
            }
        }
        //バックのヒットの場合のみ
        else {
            if (collideSizeChenge)                                                                                                                 //当たり判定がフラグで変更されている場合
            {
                // The size is restored after lagTime instead of at once, so the ball can still
                // meet the enlarged collider just after the swing ends. The flag is cleared now,
                // so one restore starts a swing.
                collideSizeChenge = false;
                StartCoroutine(CollideBackSize());
            }
        }
    }

    //当たり判定の設定を元に戻す
    IEnumerator CollideBackSize() {
        // lagTime comes from RacketBase. The restore writes the defaults saved in Start, so an
        // enlargement made by a forward swing during the wait is also undone when the wait ends.
        yield return new WaitForSeconds(lagTime);
        colldeCenterObject.transform.localPosition = defaultCenterPosition;                                                                        //フォアのヒット時とバックのヒット時の当たり判定の大きさの違いを変更
        collidePosition = defaultCollidePosition;
        collideSizeChenge = false;                                                                                                                 //当たり判定のずれがあることをフラグで知らせる
    }

    //ボールの回転を計算
    public void CurveCalculation() {

        //自分が打ったボールがラケットのタッチダウン直後の角度
        if (ball.hitIsPlayer && GameControllerBase.CurveCheck) {
            // The direction of the racket's path since the hit, in degrees from +z toward +x, is
            // compared with the swing angle stored at the hit; only player-hit balls are steered,
            // and only while curves are enabled.
            curveAngle = GetCurveAgnle(curveCheckStartPosition, transform.position);

            //自分が打ったボールの角度のタッチ開始直後の角度との差
            float angleDif = Mathf.Abs(curveAngle - hitAngle);

            //フラグの切り替え
            if (angleDif >= 50f && angleDif <= 100f) {
                isCurve = true;
                IsCurveToggleChenge(isCurve);
            } else {
                isCurve = false;
                IsCurveToggleChenge(isCurve);
            }

            //カーブがかかている時のみカーブの値を変更する
            if (isCurve) {
                float curveCheck = transform.position.x - curveCheckStartPosition.x;         //自分が打ったときとの座標の差の補正
                // Beyond 1.5 sideways from the hit point the method returns and leaves
                // ball.curvePower at its last value.
                if (Mathf.Abs(curveCheck) > 1.5f) {
                    return;
                }
                // curvePower is minus offset × spin / 1000: an offset of 0.5 with spin 1 gives
                // -0.0005.
                curveCheck *= spin;
                curveCheck /= 1000;
                ball.curvePower = -curveCheck;
            }
        }

        // Once the ball is no longer marked as hit by this side, the curve flag and the debug
        // toggle are cleared.
        if (isCurve && !ball.hitIsPlayer) {
            isCurve = false;
            IsCurveToggleChenge(isCurve);
        }
    }

    //ボールにカーブをかける計算と移動量を足す　つめた
    protected void PlayerRacketHit(bool serve, System.Action action = null, bool playerAI = false) {
        // No shot is made while paused, during the serve interval, or when the ball refuses hits.
        // PlayerShot is raised only after these checks, and it is lowered again if a downward
        // swing is rejected.
        if (gameControllerBase.Pause || ball.noHit || gameControllerBase.serveInterval) {
            return;
        }

        gameControllerBase.PlayerShot = true;

        // This local hides the field set by PowerCalculation; it is decided from the newest step
        // below and drives the backhand cut at the end.
        bool backHit = false;                                                   //バックハンド時のサウンドファイル切り替えを知らせるBoolの初期化
        bool sumashCheck = false;                                               //スマッシュの時のSEファイル切り替えを知らせるBoolの初期化
        bool fastCheck = false;                                                 //ボレーorドライブの時のSEファイル切り替えを知らせるBoolの初期化
        bool smash = ball.smashCheck;                                           //スマッシュの時スマッシュ強化フラグ　スマッシュの時スタミナコストが大量に持ていかれる
        string se = SoundName.Se.SE_RacketHit.ToString();                       //サウンド取得用
        resultPower = Vector3.zero;                                             //ラケットのボールに力を加える値を初期化
        float powerPlus = 0;                                                    //最終的に足すパワー
        int trailNumber = 1;                                                    //トレイルの番号

        // A newest step toward negative z is a backhand: x is mirrored and the vector is rescaled
        // so that z becomes 0.15 with the x to z ratio kept. Example: addPower (0.2, 0, 0.6)
        // becomes (-0.05, 0, 0.15) through the factor 0.25.
        if (racketPosSave[0].z < 0) {
            backHit = true;
            addPower.x *= -1;                                                   //バックの時のみ左右の力を逆にする
            float magni = 0.15f / addPower.z;
            addPower = new Vector3(addPower.x * magni, 0, 0.15f);
            fastCheck = true;
            trailNumber = 2;
        }
        resultPower = hitPower + addPower;                                      //基礎パワーと追加パワーを加算した力をボールに加える方向として計算
        float xSpeed = 0;                                                       //左右の補正のかかった速度
        // Random.Range on ints excludes the upper bound, so slide 30 gives a whole number from -30
        // to 29, a sideways error of -0.3 to 0.29. Full stamina makes slide 0, and the error is
        // then 0.
        float xSprit = Random.Range(-slide, slide) / 100f;                      //最終的に打った左右の方向
        xSpeed += xSprit;

        ball.cutForce = 0;

        //ミスの処理
        if (smash) {
            int randomCheck = Random.Range(0, 9);                               //ランダムのタイミングを設定
            // Stamina ratio in tenths, capped at 8: from 80% up a smash is never missed, and the
            // less stamina, the likelier a miss. Example: 45 out of 50 gives 9, then 8.
            int staminaCheck = (int)((stamina / maxStamina) * 10);             //どのくらいのスタミナなら失敗しないのかを計算
            if (staminaCheck >= 8) {
                staminaCheck = 8;
            }
            // randomCheck runs from 0 to 8. Example: staminaCheck 5 misses on 6, 7 or 8, three
            // times in nine. A miss adds a random -3 to 3 to powerPlus and sets miss, which
            // StaminaRecovery reads.
            if (randomCheck > staminaCheck) {
                miss = true;                                                    //成功フラグを切る
                float randomHit = Random.Range(-3.0f, 3f);                      //失敗後正解の位置
                powerPlus += randomHit;
            }
        }

        //プレイヤーが操作している場合
        if (!playerAI) {
            //サーブを打っている場合
            if (serve) {
                StartCoroutine(boundMark.MarkLost());                           //バウンド地点の予測地点をorneにする
                // Bands of |addPower.z| choose the shot: up to 0.1, up to 1.5, and above 1.5 the
                // smash branch, which is the only one here that plays the smash sound and sets
                // hitNumber 0.
                if (Mathf.Abs(addPower.z) <= 0.1f)                             //フォアフリックのみ
                {
                    // Behind dropShotChengePos, -1.7 by default, the shot is a lifted one aimed at
                    // middlePosition; otherwise it is a short shot aimed at shortPosition.
                    if (ball.transform.position.z < dropShotChengePos)          //ドロップを打つ位置を打つ位置なら
                    {
                        if (-defaltZPosition > ball.transform.position.z)        //スマッシュにならないような位置では威力を低く
                        {
                            // Extra lift is added only behind z -1.5: ball z -2.0 gives |1.7 +
                            // (-2.0)| = 0.3.
                            powerPlus += Mathf.Abs(1.7f + ball.transform.position.z);
                        }
                        if (ball.transform.position.y <= 0.75)                   //高めの位置からサーブを出していたらカットをかける
                        {
                            ball.cutForce = -0.005f;
                            Debug.Log("カットをかけた");
                            powerPlus += 0.5f;                                  //高めの位置から打っていたら補正を加える
                        }
                        // Depth power is 0.7 of the distance to middlePosition, so middlePosition
                        // 1.0 and ball z -2.0 give 2.1. hitNumber 2 is the shot number LateUpdate
                        // passes to the opponent.
                        resultPower = new Vector3(addPower.x, 2.5f + powerPlus, (middlePosition - ball.transform.position.z) * .7f);    //スマッシュにならないときと同じ動作だけするが、力を上乗せする
                        ball.downForce = 0.0008f;                                                                                       //回転を下向きにする
                        hitNumber = 2;
                    } else                                                                                                               //スライスの時
                              {
                        if (-defaltZPosition > ball.transform.position.z)        //スマッシュにならないような位置では威力を低く
                        {
                            // Ball z -1.6 adds |2 + (-1.6)| = 0.4 of lift.
                            powerPlus += Mathf.Abs(2f + ball.transform.position.z);
                        }
                        // Depth power is 1.5 times the distance to shortPosition: 0.3 and ball z
                        // -1.6 give 2.85. The down force below uses the racket's depth, not the
                        // ball's.
                        resultPower = new Vector3(0, 2f + powerPlus, (shortPosition - ball.transform.position.z) * 1.5f);              //スマッシュにならないときと同じ動作だけするが、力を上乗せする
                        float hit = (defaltZPosition + transform.position.z + (ball.transform.position.y - defalsYPosition)) / smashMathf;     //当たり判定が髙い時ほどパワーをラケットのパワーＺをすくなくして落とす
                        ball.downForce = hit;                                                                                           //回転をスマッシュ時と同じ位置にする
                        ball.cutForce = -0.01f;
                        hitNumber = 3;
                    }

                } else if (Mathf.Abs(addPower.z) <= 1.5f)                  //ボレーの時
                          {
                    if (addPower.x != 0)
                    {
                        // resultPower is still hitPower + addPower here, so sideways motion is
                        // scaled by the same ratio that turns addPower.z into forward power.
                        xSpeed += addPower.x * (resultPower.z / addPower.z);     //横に揺れたことによる補正を行う
                    }
                    // Beyond smashdefalsZPosition, lift grows with the distance past
                    // defaltZPosition. Nearer, it is a smaller term divided by 8 - power / 10,
                    // clamped to 0..8.
                    if (Mathf.Abs(smashdefalsZPosition) <= Mathf.Abs(ball.transform.position.z))          //前になるほど打ちやすく
                    {
                        powerPlus += Mathf.Abs(ball.transform.position.z) - defaltZPosition;
                    } else {
                        powerPlus += (smashdefalsZPosition + ball.transform.position.z) / Mathf.Clamp((8f - power / 10), 0, 8f);
                    }

                    if (smashdefalsYPosition > ball.transform.position.y) {
                        powerPlus += (smashdefalsYPosition - ball.transform.position.y) * 4.2f;               //ボールの当たり判定が高いほどパワーが上がる
                    } else {
                        powerPlus += (smashdefalsYPosition - ball.transform.position.y) * 4f;                 //ボールの当たり判定が高いほどパワーが上がる
                    }

                    if (ball.transform.position.y <= 0.75)                   //高めの位置からサーブを出していたらカットをかける
                    {
                        ball.cutForce = -0.005f;
                        Debug.Log("カットをかけた");
                        powerPlus += 0.5f / powerRank;                                  //高めの位置から打っていたら補正を加える
                    }
                    resultPower = new Vector3(xSpeed, normalHitPower.y + powerPlus, normalHitPower.z + power);                                //上に飛ばしつつ補正を加え合わせた力を受け取る
                    // With powerRank 1, power is 0, powerMathf / power is infinity and this term
                    // is 0; the term grows as power grows.
                    float powerResult1 = 1f / (powerMathf / power);
                    // Forward power beyond the distance to middlePosition adds down force, scaled
                    // by middleShotMathf and never below zero; a ball below defalsYPosition adds a
                    // third term.
                    float powerResult2 = (resultPower.z - (middlePosition - ball.transform.position.z)) / (middleShotMathf * 1f);         //求められた高さを補正値に足して、スピードを落としている
                    if (powerResult2 < 0) {
                        powerResult2 = 0;
                    }
                    float powerResult3 = 0;
                    if (ball.transform.position.y < defalsYPosition) {
                        powerResult3 = (defalsYPosition - ball.transform.position.y) / smashMathf * 2f;                             //ボレーの時にも落差の補正を上に加える
                    }
                    ball.downForce = powerResult2 + powerResult1 + powerResult3;                                                          //回転を下向きにする
                    hitNumber = 1;
                } else                                           //スマッシュの時
                          {
                    // With no sideways swing, xSpeed is forced to 0, which drops the random error
                    // added earlier.
                    if (addPower.x != 0)
                    {
                        xSpeed += addPower.x * (resultPower.z / addPower.z);     //横に揺れたことによる補正を行う
                    } else {
                        xSpeed = 0;
                    }
                    if (Mathf.Abs(smashdefalsZPosition) <= Mathf.Abs(ball.transform.position.z))        //スマッシュ可能な位置かどうか
                    {
                        // Past smashdefalsZPosition, power grows with depth divided by 1.5 - power
                        // / 10, clamped. A ball above smashdefalsYPosition then loses lift at 6
                        // per unit; below it, lift rises at 2.5 per unit.
                        powerPlus += ((Mathf.Abs(ball.transform.position.z) - smashdefalsZPosition) / Mathf.Clamp((1.5f - power / 10), 0, 1.5f));        // ボール位置で威力が変化
                    } else {
                        powerPlus += (smashdefalsZPosition - Mathf.Abs(ball.transform.position.z)) / Mathf.Clamp((8f - power / 10), 0, 8f);               // ボール位置で威力が変化 
                    }

                    if (smashdefalsYPosition >= ball.transform.position.y) {
                        powerPlus += (smashdefalsYPosition - ball.transform.position.y) * 2.5f;               //ボールの当たり判定が高いほどパワーが上がる
                    } else {
                        powerPlus += (smashdefalsYPosition - ball.transform.position.y) * 6f;                 //ボールの当たり判定が高いほどパワーが上がる
                    }
                    resultPower = new Vector3(xSpeed, normalHitPower.y + powerPlus, resultPower.z + power);

                    float powerResult1 = 1f / (powerMathf / power);
                    // This is the same down-force sum as the volley, but it is measured to
                    // depthPosition and scaled by depthShotMathf, and powerResult2 is not floored
                    // at zero here.
                    float powerResult2 = (resultPower.z - (depthPosition - ball.transform.position.z)) / (depthShotMathf * 1f);         //求められた高さを補正値に足して、スピードを落としている
                    float powerResult3 = 0;
                    if (ball.transform.position.y < defalsYPosition) {
                        powerResult3 = (defalsYPosition - ball.transform.position.y) / smashMathf * 2f;                             //スマッシュの時には球の落差の補正を上に加える
                        powerResult3 = Mathf.Clamp(powerResult3, 0, 100);
                    }
                    ball.downForce = powerResult2 + powerResult1 + powerResult3;                                                //回転を下向きにする

                    // fastCheck set here becomes ball.smashCheck after the shot, and trailNumber 0
                    // selects the trail passed to TrailSet.
                    sumashCheck = true;
                    se = SoundName.Se.SE_RacketHitSmash.ToString();
                    hitNumber = 0;
                    fastCheck = true;
                    trailNumber = 0;
                }
            }
            //サーブ以外
            else {
                //ラケットが下向きに振られている時はヒットさせない
                if (difference.z < 0) {
                    // With serve false, a swing whose largest step moved toward negative z is
                    // refused, and PlayerShot is lowered again.
                    gameControllerBase.PlayerShot = false;
                    return;
                }

                // A forward addPower of up to 0.4 gives a fixed downward shot that keeps only the
                // sideways part.
                if (Mathf.Abs(addPower.z) <= 0.4f)                                                 //画面をタッチダウンしていない、触っているだけの時はラケットを下に下ろしている扱いに
                {
                    resultPower = new Vector3(addPower.x, -2.5f, 2.5f);
                } else                                                                          //画面をタッチダウンしているが、動かしていない時は普通のショット扱いに
                          {
                    // Above that, servePower replaces hitPower, and the sideways correction uses
                    // the ratio of the new forward power to addPower.z.
                    resultPower = servePower + addPower;                                 //サーブのボールに力を加える方向として計算
                    xSpeed += addPower.x * (resultPower.z / addPower.z);     //横に揺れたことによる補正を行う
                    resultPower = new Vector3(xSpeed, resultPower.y, resultPower.z);     //補正をかけた力を受け取る
                    float powerResult1 = 0;
                    // With ball.serveThrow, forward power is cut by 1.2 and down force grows with
                    // height above defalsYPosition. Example: addPower.z 1.7 at height 1.6 gives
                    // 1.7 / 85 + 0.5 / 50 = 0.03 with the default settings.
                    if (ball.serveThrow)                                     //トスに追加パワーをかける　ロブサーブ用
                    {
                        resultPower = new Vector3(resultPower.x, resultPower.y, resultPower.z / 1.2f);     //補正をかけた力を受け取る
                        powerResult1 = addPower.z / serveTossAddMathf;                                          //重力を一定間隔持つに
                        float powerResult2 = ((ball.transform.position.y - defalsYPosition) / 50f);               //落差に合わせて下向きの回転量に　トスを上げると回転の量が増え調整できる
                        ball.downForce = powerResult1 + powerResult2;                                                      //回転を下向きにする
                    } else                                                          //トスに追加パワーをかけない　フラットサーブ用
                              {
                        powerResult1 = addPower.z / serveAddMathf;                                               //重力を一定間隔持つに
                        ball.downForce = powerResult1;                                                                      //回転を下向きにする
                    }
                }
                // Any shot of this kind with forward power of 5 or more plays the smash sound;
                // only the sound changes, not fastCheck.
                if (Mathf.Abs(resultPower.z) >= 5f && !sumashCheck) {
                    sumashCheck = true;
                    se = SoundName.Se.SE_RacketHitSmash.ToString();
                }
                hitNumber = 0;
            }
            // Player shots clear curve power; CurveCalculation may set it again after the hit.
            ball.curvePower = 0f;
        }
        if (action != null) action();                                                         //AIが打つ時のみスクリプト側でボールの動き方を指定
        // This is the smash flag for the next hit: it is true after a backhand or a smash-band
        // shot, and that next hit then risks a miss and costs 10 stamina.
        ball.smashCheck = fastCheck;                                                           //スマッシュチェックを取り出して、初期化
        ballHitCheck = true;
        ballHitPos = ball.transform.position;
        ball.Hit(resultPower);            //ボールを打つ
        ball.hitIsPlayer = true;
        // Trail strength is a tenth of forward power: 3.0 gives 0.3.
        float trail = (resultPower.z / 10.0f);                                             //暫定の値
        ball.TrailSet(true, trail, trailNumber);
        float staminaCost = 1;                                                              //通常時の消費スタミナ
        if (smash) staminaCost = 10;                                                       //スマッシュ時の消費スタミナ
        StaminaDown(staminaCost);                                                           //行動したためスタミナ消費

        //カーブの計算時のボールとラケットの角度の計算
        curveCheckStartPosition = racketPosition;
        // hitAngle is the direction of the last move step in degrees, 0 straight toward +z and 90
        // toward +x; CurveCalculation compares later movement with it.
        hitAngle = GetCurveAgnle(oldPosition, curveCheckStartPosition);

        if (backHit) {
            float bx = 0;
            float bz = 0;
            float hitcurve = hitAngle;
            // For a backhand the angle is turned by 180 degrees so that it is measured from
            // straight back: -170 becomes 10, 170 becomes -10, and 0 stays 0.
            if (hitcurve < 0) {
                hitcurve += 180f;
            } else if (hitcurve > 0) {
                hitcurve -= 180f;
            }

            // Beyond ±10 degrees the bounce cut goes sideways by 0.1 + spin / 50; within that
            // range it goes backward. Example: spin 1 gives 0.12 sideways or -0.32 backward.
            if (hitcurve >= 10f) {
                bx = 0.1f + (spin / 50f);
            } else if (hitcurve <= -10f) {
                bx = -0.1f - (spin / 50f);
            } else {
                bz = -0.3f - (spin / 50f);
            }
            ball.BoundCutPower = new Vector3(bx, 0, bz);
        }
        //ラケットとボールがヒットして打った時にSEを流す
        SoundManager.PlaySe(se);
    }

    /// <summary>
    /// ラケットのヒットした時にカメラの正面を向かせる
    /// </summary>
    static bool cameraBuckChenge;
    /// <summary>
    /// cameraBuckChenge is static, so CameraBuck flips the reset mode for every racket at once.
    /// </summary>
    protected void CameraReset() {
        if (cameraBuckChenge) {
            mainCamea.RotateReset();
        } else {
            mainCamea.MoveReset();
        }
    }

    //角度計算処理
    float GetCurveAgnle(Vector3 startPos, Vector3 endPos) {
        float x = endPos.x - startPos.x;
        float z = endPos.z - startPos.z;
        float radian = Mathf.Atan2(x, z);
        return radian * Mathf.Rad2Deg;
    }

    /// <summary>
    /// 外部参照
    /// </summary>
    public virtual void StartSet() {
        curveCheckStartPosition = Vector3.zero;
        isCurve = false;
    }

    //AIを打つ時に参照する値を初期化
    public void AISet(int number) {
        // The parameter values are copied after AIInstance has run for the chosen number;
        // moveSpeed, curvePercent and distanceGiveUp then feed AIThink, CurveCheck and
        // AIMoveCheck.
        ai.EnemyNumber = number;
        ai.AIInstance();
        moveSpeed = ai.para.moveSpeed;
        curvePercent = ai.para.curvePercent;
        distanceGiveUp = ai.para.distanceGiveUp;
    }

    //AIのヒット
    protected void AIHit(bool serve) {
        // Does nothing unless the playerAI field is set; nonSmashCount counts the calls and is
        // passed to AIThink.
        if (playerAI) {
            //サーブを打っている場合
            if (serve) {
                resultPower = ai.AIThink(ball.rallyCount, nonSmashCount, moveSpeed,
                                         aiHitPower,
                                         ball.transform.position, OpponentPosition,
                                         ball.transform.position, out aiStyle);   //AIの打ち方を設定
                // Down force rises with ball height and depth: ball z -1.0 and height 1.6 give
                // (1.5 - 1.0 + 0.5) / 1000 = 0.001 with smashMathf 1000.
                float hit = (defaltZPosition + ball.transform.position.z + (ball.transform.position.y - defalsYPosition)) / smashMathf;     //当たり判定が髙い時ほどパワーをラケットのパワーＺをすくなくして落とす
                ball.downForce = hit;                                                                                           //回転を下向きにする
                if (aiStyle == EnemyAI.EnemyStyle.Speed) {                                                                         //スピード型はドライブ性能を向上  
                    ball.downForce += 0.01f;
                    // A Speed shot adds 0.01 and zeroes nonSmashCount, so the increment below
                    // leaves it at 1; DropShot removes the down force.
                    nonSmashCount = 0;
                } else if (aiStyle == EnemyAI.EnemyStyle.DropShot) {
                    ball.downForce = 0;
                }
                CurveCheck();
            }
            //サーブを打たない場合はあらかじめ設定された設定を参照する
            else {
                resultPower = aiServePower;
            }
            nonSmashCount++;
        }
    }

    /// <summary>
    /// Where the other side's racket is, for the AI's choice of shot.
    /// </summary>
    protected virtual Vector3 OpponentPosition {
        get { return enemy.transform.position; }
    }

    //AIのカーブの判定
    void CurveCheck() {
        if (!GameControllerBase.CurveCheck) {
            ball.curvePower = 0;
            return;
        }

        // random runs from 0 to 99. Below half of curvePercent the ball curves one way, up to
        // curvePercent it curves the other way, and otherwise it does not curve. Example:
        // curvePercent 40 gives the ranges 0–19 and 20–39 and a 60 percent chance of no curve;
        // curvePercent / 2 rounds down.
        int random = Random.Range(0, 100);
        float right = 0.3f;
        float left = -0.3f;

        if (random >= 0 && random < curvePercent / 2) {
            // A curve is applied only while ball x plus resultPower.x is below 0.3 for the
            // negative curve, or above -0.3 for the positive one.
            if (right > ball.transform.position.x + resultPower.x) {
                ball.curvePower = -0.001f * spin;
            } else {
                ball.curvePower = 0;
            }
        } else if (random >= curvePercent / 2 && random < curvePercent) {
            if (ball.transform.position.x + resultPower.x > left) {
                ball.curvePower = 0.001f * spin;
            } else {
                ball.curvePower = 0;
            }
        } else {
            ball.curvePower = 0;
        }
    }

    [Header("Debug用")]
    [SerializeField] private Toggle isCurveToggle;

    /// <summary>
    /// With curves disabled, the toggle is switched off; otherwise it mirrors the flag only in
    /// debug and only when the toggle is assigned.
    /// </summary>
    public void IsCurveToggleChenge(bool curve) {
        if (!GameControllerBase.CurveCheck) {
            isCurveToggle.isOn = false;
        } else if (GameControllerBase.IsDebug && isCurveToggle != null) {
            isCurveToggle.isOn = curve;
        }
    }

    public void CameraBuck() {
        cameraBuckChenge = !cameraBuckChenge;
    }
}
