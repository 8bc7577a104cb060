/*
 * Drives the player's racket in a match, extending PlayerRacket. Update runs in one of two modes.
 * In auto mode, the racket is scripted toward moveToPosX and toward the net. In manual mode, it
 * reads movement and then computes rotation, power and curve. The servePosMove flag decides
 * whether contact counts: Hit ignores the ball while the flag is set, and Update clears it only
 * after the racket has been pulled back to z ≤ -1.6 and has not come forward past -0.8 while the
 * player is serving. LateUpdate checks for collision before the base class runs. Leaving the
 * ball's trigger applies spin. In debug builds, a dropdown and a toggle switch the AI level and
 * auto play.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// ラケットプレイ
/// </summary>
public class RacketPlay : PlayerRacket
{

    [Header("----------RacketPlay----------")]
    [SerializeField] protected PlayGameController gameController;   // ゲーム管理コントローラー
    [SerializeField] private Dropdown aiNumberDropdown; // AIの強さを選択するドロップダウン
    [SerializeField] private Text aiStyleText;     // 強さを表示するテキスト
    [SerializeField] private Toggle playerAIToggle; // プレイヤーをオートにするかどうかのトグル
    /// <summary>
    /// While this is true, Hit ignores contact. StartSet sets it, Update sets it again during the
    /// player's serve interval, and the logic after base.Update clears it once the racket has been
    /// pulled back.
    /// </summary>
    public bool servePosMove = true;    // サーブ時の位置を移動する標識

    /// <summary>
    /// 開始時処理
    /// </summary>
    protected override void Start()
    {
        if (GameControllerBase.IsDebug)
        {
            ai = GetComponent<EnemyAI>();

            // Unless firstChenge is set, the current aiNumber and playerAI become the remembered
            // check values; otherwise the remembered values win and are pushed back into the
            // toggle and dropdown.
            if (!GameControllerBase.firstChenge)
            {
                aiNumberCheck = aiNumber;
                aiCheck = playerAI;
            }
            
            if (playerAIToggle != null)
            {
                playerAIToggle.isOn = aiCheck;
                playerAI = aiCheck;
            }

            if (aiNumberDropdown != null)
            {
                for (int i = 0; i < ai.AIParaCount; i++)
                {
                    // Adds one option for each AI parameter set, labeled as level text and aim
                    // text joined by a colon.
                    aiNumberDropdown.options.Add(new Dropdown.OptionData() { text = EnemyAI.LevelText(i) + ":" + EnemyAI.AimText(i) });
                }

                aiNumberDropdown.value = aiNumberCheck;
            }

            AISet(aiNumber);
        }
        else
        {
            // Outside debug mode, auto play is forced off regardless of its serialized value.
            playerAI = false;
        }
        
        RacketParaSet();
        base.Start();
        // gameControllerBase is assigned only after base.Start, so base.Start here runs before
        // this class sets the controller.
        gameControllerBase = gameController;
    }

    /// <summary>
    /// 物理的な更新処理
    /// </summary>
    protected void FixedUpdate()
    {

    }

    /// <summary>
    /// 更新処理
    /// </summary>
    protected override void Update()
    {
        if(gameControllerBase.Pause || GameControllerBase.gameEnd)
        {
            return;
        }

        #region AI制御
        // Auto mode: hits are accepted at once, because servePosMove is cleared, and the method
        // returns early so manual input and the power calculations never run.
        if (playerAI && !gameControllerBase.serveInterval)
        {
            servePosMove = false;

            if (!gameController.Serve && gameController.ServerIsPlayer)
            {
                // Moves 0.05 units toward positive z every frame before the player's serve, so the
                // speed depends on the frame rate.
                float posZ = transform.position.z + 0.05f;
                transform.position = new Vector3(transform.position.x, transform.position.y, posZ);
            }
            if (gameController.Serve && !gameControllerBase.PlayerShot && !moveGive)
            {
                moveTime += Time.deltaTime * moveSpeed;
                // moveTime grows by deltaTime × moveSpeed, and Mathf.Lerp clamps it at 1. With
                // moveSpeed 2, the racket reaches moveToPosX after about 0.5 seconds, with y and z
                // fixed at the default position.
                transform.position = new Vector3(Mathf.Lerp(moveFromPos.x, moveToPosX, moveTime), defaultRacketPosition.y, defaultRacketPosition.z);

                RacketRotation(transform.position.x);
            }

            return;
        }
        #endregion

        // ラケット移動
        MoveCheck();

        base.Update();

        // During the player's serve interval, contact stays blocked and rotation, power and curve
        // are not recomputed for this frame.
        if (gameControllerBase.serveInterval && gameController.ServerIsPlayer)
        {
            servePosMove = true;
            return;
        }

        if (servePosMove || !gameController.Serve)
        {
            // The racket must first be pulled back to z ≤ -1.6. Until then, servePosMove stays
            // true, so a racket that starts forward cannot hit.
            if (!servePosCheck && racketPosition.z <= -1.6f)
            {
                // サーブの位置に戻ったかどうかチェック
                servePosCheck = true;
            }

            if (servePosCheck)
            {
                // After the pull-back, a serving player who pushes forward to z ≥ -0.8 is blocked
                // again. Any other position clears the flag. For example, z = -1.0 while serving
                // allows a hit.
                if (gameController.ServerIsPlayer && racketPosition.z >= -0.8f)
                {
                    servePosMove = true;
                }
                else
                {
                    servePosMove = false;
                }
            }
            else
            {
                servePosMove = true;
            }
        }
        
        // 回転計算
        RacketRotation(racketPosition.x);

        // ショットの強さ計算
        PowerCalculation();

        // カーブを付ける計算
        CurveCalculation();
    }

    /// <summary>
    /// 後処理
    /// </summary>
    protected override void LateUpdate()
    {
        if (BallCollisionCheck())
        {
            // Hit runs before base.LateUpdate, so anything the base class resets there is still
            // available to Hit.
            Hit();
        }

        base.LateUpdate();
    }

    /// <summary>
    /// 当たり判定が入った瞬間
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
        }
    }

    /// <summary>
    /// 当たり判定から外れた瞬間
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Ball" && ball.play)
        {
            // Spin is applied when the ball leaves the trigger, not on contact, using hitPower
            // plus addPower rotated by mathRotate.
            Vector3 mixPower = (hitPower + addPower) * mathRotate;
            ball.RotateChenge(mixPower);
        }
    }

    /// <summary>
    /// ラケットで打つ（衝突判定が入った時）
    /// </summary>
    void Hit()
    {
        // Hitting while moving backward is rejected before any other check.
        if (backHit)
        {
            Debug.Log("下がりながら打ったね");
            return;
        }

        // ball.noHit and servePosMove each block the hit. servePosMove is always false in auto
        // mode.
        if (ball.noHit || servePosMove)
        {
            return;
        }

        // The AIHit callback is passed with the current serve state, so PlayerRacketHit can call
        // it when playerAI is true.
        PlayerRacketHit(gameController.Serve, () => AIHit(gameController.Serve), playerAI);

        CameraReset();
    }

    /// <summary>
    /// 試合開始した時の処理
    /// </summary>
    public override void StartSet()
    {
        // Clearing servePosCheck means the racket must be pulled back to z ≤ -1.6 again before it
        // can hit.
        servePosCheck = false;

        moveTime = 0;
        moveFromPos = defaultRacketPosition;

        // Only when the remembered auto setting is on is the racket snapped to its start position.
        if (aiCheck)
        {
            racketPosition = startRacketPosition;
            transform.position = startRacketPosition;
        }

        servePosMove = true;

        base.StartSet();
    }

    /// <summary>
    /// AIを切り替える
    /// </summary>
    /// <param name="dropdown"></param>
    public void AIChenge(Dropdown dropdown)
    {
        int dropValue = dropdown.value;

        // Negative values become 0, and values above AIParaCount are pulled to AIParaCount - 1.
        // The dropdown is rewritten so it shows the corrected value.
        if (dropValue < 0)
        {
            dropValue = 0;
            aiNumberDropdown.value = dropValue;
        }
        else if (dropValue > ai.AIParaCount)
        {
            dropValue = ai.AIParaCount - 1;
            aiNumberDropdown.value = dropValue;
        }

        aiNumberCheck = dropValue;
        aiNumber = aiNumberCheck;
        AISet(aiNumber);

        // Refreshes the style label from the newly applied AI parameters, so AISet must run first.
        aiStyleText.text = AIParameter.LevelPlayStyle(ai.para.level);
    }

    /// <summary>
    /// プレイヤーのオート、マニュアルを切り替える
    /// </summary>
    public void PlayerAIChenge()
    {
        // When not serving, the racket object is moved to its start position so that the switch
        // does not leave it mid-court.
        if (!gameController.Serve)
        {
            transform.position = startRacketPosition;
        }

        if (GameControllerBase.IsDebug && playerAIToggle != null)
        {
            playerAI = !playerAI;
            aiCheck = playerAI;
            playerAIToggle.isOn = playerAI;
        }

        // racketPosition is reset even when the toggle did not change, for example outside debug
        // mode.
        racketPosition = startRacketPosition;
    }
}
