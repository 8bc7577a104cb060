/*
 * Runs the player's racket in training, extending PlayerRacket with the same auto-play, hit and
 * spin flow as the match racket but tied to TrainingGameController. Update returns early when the
 * game is paused or training has ended. In auto mode, it slides the racket toward moveToPosX
 * without any serve checks. In manual mode, it computes servePosMove only while the serve tutorial
 * is active, then moves the racket and computes rotation, power and curve. Hit passes
 * PlayerRacketHit a serve flag that is false during the serve tutorial, plus no AI callback.
 */
using System.Collections.Generic;       // コレクションクラスを使うときに必要(リスト)
using UnityEngine;                      // UnityAPIを使うときに必要
using DG.Tweening;                      // DOTweenを使う時に必要

/// <summary>
/// プレイヤーのラケット
/// </summary>
public class RacketTraining : PlayerRacket {
    
    [SerializeField][Header("----------RacketTraining----------")] private TrainingGameController trainingGameController; // トレーニングゲームを管理するコントローラー
    private bool servePosMove = true;       // サーブ時の位置をラケットを移動する標識

    /// <summary>
    /// 開始時処理
    /// </summary>
    protected override void Start()
    {
        // The controller is assigned before base.Start, so the base class can already use it.
        gameControllerBase = trainingGameController;
        RacketParaSet();
        base.Start();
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
        if (gameControllerBase.Pause || trainingGameController.trainingEnd)
        {
            return;
        }
        
        #region AI制御
        // Auto mode: the racket moves whenever the player has not shot, with no serve checks, and
        // the method returns before manual input.
        if (playerAI && !gameControllerBase.serveInterval)
        {
            if (!gameControllerBase.PlayerShot && !moveGive)
            {
                moveTime += Time.deltaTime * moveSpeed;
                transform.position = new Vector3(Mathf.Lerp(moveFromPos.x, moveToPosX, moveTime), defaultRacketPosition.y, defaultRacketPosition.z);

                RacketRotation(transform.position.x);
            }

            return;
        }
        #endregion

        // The pull-back gate (z ≤ -1.6, then blocked again at z ≥ -0.8) applies only during the
        // serve tutorial.
        if (servePosMove && TutorialCheck.ServeTutorial)
        {
            if (!servePosCheck && racketPosition.z <= -1.6f)
            {
                // サーブの位置に戻ったかどうかチェック
                servePosCheck = true;
            }

            if (servePosCheck)
            {
                if (TutorialCheck.ServeTutorial && racketPosition.z >= -0.8f)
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
        else
        {
            // Outside the serve tutorial, the flag is cleared so every contact can count as a hit.
            servePosMove = false;
        }

        // ラケット移動
        MoveCheck();
        
        base.Update();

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
    }

    /// <summary>
    /// 当たり判定から外れた瞬間
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Ball" && ball.play)
        {
            Vector3 mixPower = (hitPower + addPower) * mathRotate; 
            ball.RotateChenge(mixPower);
        }
    }

    /// <summary>
    /// ラケットで打つ（衝突判定が入った時）
    /// </summary>
    void Hit()
    {
        // A paused game also blocks the hit here, even though LateUpdate still runs the collision
        // check.
        if (ball.noHit || gameControllerBase.Pause || servePosMove)
        {
            return;
        }

        bool serveReady = true;

        if (TutorialCheck.ServeTutorial)
        {
            // During the serve tutorial, the hit is passed as not serve-ready.
            serveReady = false;
        }

        PlayerRacketHit(serveReady, null, false);

        CameraReset();
    }

    /// <summary>
    /// 試合開始した時の処理
    /// </summary>
    public override void StartSet()
    {
        base.StartSet();
        // Runs after base.StartSet, so these resets are applied last, whatever the base class
        // sets.
        servePosMove = true;
        servePosCheck = false;
    }
}
