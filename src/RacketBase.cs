/*
 * Holds one racket's stamina, the control, slide, power and spin values derived from it, and the
 * box test used to detect the ball. Start sets maximum stamina from staminaRank, fills stamina and
 * runs StatusCheck. StaminaDown after shots and StaminaRecovery also end in StatusCheck, so the
 * derived values follow stamina, while the debug setters only store new values. BallCollisionCheck
 * and OnDrawGizmos share colldeCenterObject and collidePosition, which a subclass may resize. The
 * static debug copies and the staminaDown flag are shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class RacketBase : MonoBehaviour {

    //-----------ラケットのスクリプトのベースになる--------------

    [SerializeField] protected float control;                        //ピッチ付近での緩急に影響
    protected int slide;                                           //ショットの左右に影響
    [Header("----------RacketBase----------")]
    [SerializeField] protected GameObject RacketModel;               //モデルのオブジェクト
    [SerializeField] protected BallMove ball;                        //ボールコントローラー
    [SerializeField] private bool isPlayer;                         //ラケットを操作するのがプレイヤーかAIどうか

    protected int nonSmashCount;                                     //スマッシュをしない時のas
    protected bool miss;                                            //ミスのフラグ

    [SerializeField] protected GameObject colldeCenterObject;        //当たり判定の中心のオブジェクト
    protected bool collideSizeChenge;                               //当たり判定の大きさが変更されていることを検知するフラグ
    protected bool ballHitCheck;                                    //ボールがラケットに当たったことを検知するフラグ
    [SerializeField, Header("Debug用")] private InputField maxStaminaInputField;
    [SerializeField] private InputField staminaInputField;
    [SerializeField] private InputField powerInputField;
    [SerializeField] private InputField spinInputField;
    [SerializeField] private Toggle staminaDownToggle;

    static float maxStaminaCheck;           //状態を保持しておく用
    static float staminaCheck;              //状態を保持しておく用
    static float powerRankCheck;            //状態を保持しておく用
    static float spinRankCheck;             //状態を保持しておく用
    /// <summary>
    /// Static, so it is shared by every racket. Start forces it on except for the player racket in
    /// debug, and StaminaDown does nothing while it is off.
    /// </summary>
    static bool staminaDown = true;

    [SerializeField, Header("----------RacketStatus----------")] protected float staminaRank = 1f;                       //スタミナの制御ランク
    [SerializeField] protected float maxStamina = 100f;                      //スタミナの最大値
    [SerializeField] protected float stamina = 100f;                         //現在のスタミナ
    [SerializeField] protected float controlRank = 1f;                       //コントロールランク
    [SerializeField] protected float powerRank = 1f;                         //パワーランク
    protected float power = 1f;                             //ショットの強さに影響
    [SerializeField] protected float spinRank = 1f;                          //回転ランク
    protected float spin = 1f;                              //ボールの回転量に影響
    [SerializeField, Space(10)] public Vector3 startRacketPosition = new Vector3(0, .95f, -1.7f);      //ラケットの初期位置
    [SerializeField] public Vector3 defaultRacketPosition = new Vector3(0, .95f, -1.5f);      //ラケットの初期位置
    protected Vector3 resultPower = Vector3.zero;           //パワーの計算が終わった後のAddForceで加える力を保持しておく
    [SerializeField] protected Vector3 collidePosition = Vector3.zero;       //球がラケットに当たったか計算する時の数値
    protected Vector3 defaultCenterPosition = Vector3.zero; //当たり判定のデフォルトの出し方
    protected Vector3 defaultCollidePosition = Vector3.zero;//当たり判定のデフォルトの大きさ
    [SerializeField] protected float lagTime = .2f;                          //素振りをしてから戻るまでのラグ設定
    protected Vector3 ballHitPos = Vector3.zero;            //ボールに当たったポイントを取得
    protected Vector3 ballPosCheck = Vector3.zero;          //ボールと打った場所を計算するのに必要
    [SerializeField] protected float defaultDownForce = 5f;                  //回転量のデフォルト
    [SerializeField] protected float depthPosition = 1.1f;                   //ディープの補正のかかるZ位置
    [SerializeField] protected float middlePosition = 1.0f;                  //ミドルの補正のかかるZ位置
    [SerializeField] protected float shortPosition = 0.3f;                  //ミドルの補正のかかるZ位置

    protected virtual void Start() {
        // Maximum stamina is 50 per rank, so rank 1.5 gives 75, and stamina starts full.
        maxStamina = staminaRank * 50f;                                    //最大スタミナを計算

        stamina = maxStamina;                                               //スタミナを現在スタミナの引数に入れて、現在スタミナを決めておく

        if (GameControllerBase.IsDebug && isPlayer) {
            if (staminaDownToggle != null) {
                staminaDownToggle.isOn = staminaDown;
            }
        } else {
            //デバッグ以外はオンで確定
            staminaDown = true;
        }

        // Keeps stamina at 1 or more, so stamina / maxStamina stays above zero in StatusCheck.
        if (stamina <= 0)                                                   //スタミナゼロ時の対策
        {
            stamina = 1;
        }
        StatusCheck();
    }

    //当たり判定とボールが当たっていたらツルtrue返す
    protected bool BallCollisionCheck() {
        // An axis-aligned box centred on colldeCenterObject's world position with side lengths
        // from collidePosition; every face is inclusive. Example: centre z -1.5 and size z 1
        // accept ball z from -2.0 to -1.0.
        float defenseLeft = colldeCenterObject.transform.position.x - collidePosition.x / 2;
        float defenseRight = colldeCenterObject.transform.position.x + collidePosition.x / 2;
        float defenseDown = colldeCenterObject.transform.position.y - collidePosition.y / 2;
        float defenseUp = colldeCenterObject.transform.position.y + collidePosition.y / 2;
        float defenseForeword = colldeCenterObject.transform.position.z - collidePosition.z / 2;
        float defenseBack = colldeCenterObject.transform.position.z + collidePosition.z / 2;

        if (defenseLeft <= ball.transform.position.x && ball.transform.position.x <= defenseRight) {
            if (defenseDown <= ball.transform.position.y && ball.transform.position.y <= defenseUp) {
                if (defenseForeword <= ball.transform.position.z && ball.transform.position.z <= defenseBack) {
                    return true;
                }
            }
        }
        return false;
    }

    //ラケットの当たり判定を見える様に
    void OnDrawGizmos() {
        Gizmos.color = new Color(0.4F, 0.4F, 0.4F, 0.2F);
        // Draws the same box as BallCollisionCheck, so the scene view shows the enlarged collider
        // during a forward swing.
        Gizmos.DrawCube(colldeCenterObject.transform.position, collidePosition);
    }

    //基本は１、スマッシュだと10
    protected void StaminaDown(float downCount = 1) {
        // Once staminaDown is on, each call subtracts the full cost, mirrors the result to the
        // debug field if one is assigned, and floors stamina at 1.
        if(!staminaDown) {
            return;
        }
        if (!GameControllerBase.IsDebug || staminaDown) {
            stamina -= downCount;                                               //ショットを打ったのでスタミナを減らす
            if (staminaInputField != null) {
                staminaInputField.text = stamina.ToString();                    //カメラ上表示用
            }
        }

        if (stamina <= 1) {                                                 //スタミナゼロ時の対策
            stamina = 1;
        }
        StatusCheck();
    }

    /// 休憩時に呼び出すスタミナ回復値 /// - 成功：１０％
    public void StaminaRecovery() {
        // A miss gives back 80 percent of maximum, otherwise 10 percent; the flag is then cleared
        // and the total is capped at the maximum. Example: maximum 50, stamina 20 and no miss give
        // 25.
        if (miss) {
            stamina += maxStamina * .8f;
        } else {
            stamina += maxStamina * .1f;
        }
        miss = false;

        if (stamina > maxStamina) {
            stamina = maxStamina;
        }
        StatusCheck();
    }

    //現在のスタミナからコントロールとショットの強さを計算
    //control-スライス・カットの量(小さいほどグッド)
    //slipe-左右のブレ(小さいほどグッド)
    void StatusCheck() {
        // control rises as stamina falls and is capped at 0.9; slide is control × 100 /
        // controlRank, cut to an integer. Example: stamina 25 of 50 gives control 0.5 and, at
        // controlRank 2, slide 25.
        control = 1.0f - (stamina / maxStamina);
        if (control >= 0.9f) {
            control = 0.9f;
        }
        slide = (int)(control * (100f / (controlRank)));

        // power stays 0 at powerRank 1 and reaches 0.2 at rank 6 with full stamina, and half
        // stamina halves it. spin is the stamina ratio times 1 plus 0.02 per rank above 1: rank 6
        // at half stamina gives 0.5 × 1.1 = 0.55.
        power = (stamina / maxStamina);
        power *= 0.2f * ((powerRank - 1f) / 5f);

        spin = (stamina / maxStamina);
        spin *= 1 + ((spinRank - 1f) / 5f * .1f);
    }

    //当たったら回転
    protected void RacketRotation(float xPos) {
        // Rolls the model about z by -170 degrees per unit of xPos, clamped to ±85 and mirrored
        // for a racket not flagged isPlayer. Example: xPos 0.2 gives -34 degrees.
        float angle = 170;
        angle *= -xPos;
        angle = Mathf.Clamp(angle, -85, 85);
        if (!isPlayer) {
            angle = -angle;
        }
        RacketModel.transform.localRotation = Quaternion.Euler(new Vector3(RacketModel.transform.localEulerAngles.x, RacketModel.transform.localEulerAngles.y, angle));
    }

    //移動量から角度を出して返　角度計算処理
    protected float GetAgnle(Vector3 startPos, Vector3 endPos) {
        // Degrees of the x-z direction from start to end, 0 toward +z and 90 toward +x, taken from
        // Atan2(x, z).
        float x = endPos.x - startPos.x;
        float z = endPos.z - startPos.z;
        float radian = Mathf.Atan2(x, z);
        return radian * Mathf.Rad2Deg;
    }

    //背面グリップの位置を調整
    public void RacketTouchGripSet() {
        // Sets the model's local x and y from the saved grip offsets and keeps its local z.
        RacketModel.transform.localPosition = new Vector3( SaveData.RacketGripPosX, SaveData.RacketGripPosY, RacketModel.transform.localPosition.z);
    }

    //スタミナランクの割合が上書き
    public void StaminaRankChenge() {
        // float.Parse throws a FormatException on text that is not a number, and values below 1
        // are raised to 1.
        staminaRank = float.Parse(staminaInputField.text);
        if (staminaRank < 1f) {
            staminaRank = 1f;
        }
        // Current stamina is rescaled so its fraction of the new maximum, 50 × rank as in Start,
        // stays the same. Example: 40 out of 50 becomes 80 out of 100 at rank 2.
        stamina *= ((50 * staminaRank) / maxStamina);
        maxStamina = 50f * staminaRank;
        staminaInputField.text = staminaRank.ToString();
    }

    //最大スタミナの変更 最大値の上昇方式の変更で不使用
    public void MaxStaminaChenge() {
        // Only the field and its static copy change; stamina is not rescaled or clamped to the new
        // maximum.
        maxStamina = float.Parse(maxStaminaInputField.text);
        if (maxStamina < 1f) {
            maxStamina = 1f;
        }
        maxStaminaCheck = maxStamina;
        maxStaminaInputField.text = maxStamina.ToString();
    }

    //スタミナの変更
    public void StaminaChenge() {
        // The value is clamped to 1 through maxStamina, then written back to the field and to its
        // static copy.
        stamina = float.Parse(staminaInputField.text);
        if (stamina < 1f) {
            stamina = 1f;
        } else if (stamina > maxStamina) {
            stamina = maxStamina;
        }
        staminaCheck = stamina;
        staminaInputField.text = stamina.ToString();
    }

    //パワーランクの変更
    public void PowerRankChenge() {
        powerRank = float.Parse(powerInputField.text);
        if (powerRank < 1f) {
            powerRank = 1f;
        }
        // The rank is stored, but power is not recomputed until the next StatusCheck, after a shot
        // or a recovery.
        powerRankCheck = powerRank;
        powerInputField.text = powerRank.ToString();
    }

    //回転ランクの変更
    public void SpinRankChenge() {
        spinRank = float.Parse(spinInputField.text);
        if (spinRank < 1f) {
            spinRank = 1f;
        }
        // As with power, spin follows the new rank only from the next StatusCheck.
        spinRankCheck = spinRank;
        spinInputField.text = spinRank.ToString();
    }

    //疲労が関係なくなる
    public void StaminaDownChenge() {
        // Flips the shared static flag for every racket and shows the new state on the toggle.
        staminaDown = !staminaDown;
        staminaDownToggle.isOn = staminaDown;
    }
}
