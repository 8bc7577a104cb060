/*
 * Serves as the base for match scene controllers. Static flags that persist across scene loads
 * carry the current mode (stage, level select, training, gimmick), debug switches and whether the
 * game has ended. Start resets pause and time scale and turns on only the interstitial that
 * matches the mode. In debug builds, Update moves the camera onto a portrait or landscape anchor
 * when the orientation changes. NextStage spends a life, writes the next stage's settings into
 * static fields on the training or match controllers, then fades to the matching scene.
 * SendResultStage records a stage result and then sends the user data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;


/// <summary>
/// ゲームコントローラーベース
/// </summary>
public class GameControllerBase : MonoBehaviour
{
    /// <summary>
    /// デバッグステータス
    /// </summary>
    public static bool IsDebug = false;

    /// <summary>
    /// デバッグ描画
    /// </summary>
    public static bool DebugUIActive = false;

    /// <summary>
    /// サブカメラ
    /// </summary>
    public static bool SubCameraActive = false;

    /// <summary>
    /// ステージ選択による入場
    /// </summary>
    public static bool StageGame = false;

    /// <summary>
    /// 難易度選択による入場
    /// </summary>
    public static bool LevelSelectGame = false;

    /// <summary>
    /// 広告読み込み状態
    /// </summary>
    public static bool Lob = false;

    /// <summary>
    /// Inspector header for the serialized fields that follow.
    /// </summary>
    [Header("----------GameControllerBase----------")]
    /// <summary>
    /// インターステーション(ステージ用)
    /// </summary>
    [SerializeField]
    protected AdInterstitial adInterstitialStage;

    /// <summary>
    /// インターステーション(CPU戦用)
    /// </summary>
    [SerializeField]
    protected AdInterstitial adInterstitialWorldTour;

    /// <summary>
    /// ゲーム中メインカメラ
    /// </summary>
    [SerializeField]
    protected CameraMove mainCamera;

    /// <summary>
    /// ポーズ状態
    /// </summary>
    bool pause = false;

    /// <summary>
    /// 始動用
    /// </summary>
    [SerializeField]
    protected bool serve = false;
    /// <summary>
    /// A plain flag; setting it does not change Time.timeScale.
    /// </summary>
    public bool Pause
    {
        get
        {
            return pause;
        }
        set
        {
            pause = value;
        }
    }

    /// <summary>
    /// プレイヤーが打った瞬間フラグ
    /// </summary>
    bool playerShot = false;
    public bool PlayerShot
    {
        get
        {
            return playerShot;
        }
        set
        {
            playerShot = value;
        }
    }

    public bool Serve
    {
        get
        {
            return serve;
        }
        set
        {
            serve = value;
        }
    }

    public static bool Training = false;
    /// <summary>
    /// ポーズダイアログ
    /// </summary>
    [SerializeField]
    protected GameObject PauseDialog;

    [SerializeField]
    protected GameObject lifeShopDialog;

    [SerializeField]
    protected GameObject debugUIParent;

    [SerializeField]
    protected GameObject subCameraParent;


    [SerializeField]
    protected GameObject subcamera1;

    [SerializeField]
    protected GameObject subcamera2;

    [SerializeField]
    private Transform mainCameraPosHeight;

    [SerializeField]
    private Transform mainCameraPosWide;

    /// <summary>
    /// Tracks the orientation last applied by OrientationCheck: true for portrait, false for
    /// landscape.
    /// </summary>
    [SerializeField]
    private bool screenRotateCheck = false;

    public static bool RacketTouchGrip = false;

    public static bool firstChenge;

    protected static int subCameraNumber = 1;

    [SerializeField]
    private bool screenHeight = true;

    // Use this for initialization
    protected virtual void Start()
    {
        Pause = false;
        gameEnd = false;
        // Time.timeScale is global and survives scene loads, so it is restored here.
        Time.timeScale = 1.0f;

        // If either interstitial reference is unassigned, touching it throws and an error is
        // logged instead.
        try
        {
            if (StageGame)
            {
                adInterstitialStage.gameObject.SetActive(true);
                adInterstitialWorldTour.gameObject.SetActive(false);
            }
            else
            {
                adInterstitialStage.gameObject.SetActive(false);
                adInterstitialWorldTour.gameObject.SetActive(true);
            }
        }
        catch
        {
            Debug.LogError("Interstitialの参照が空");
        }
    }

    public static bool gameEnd = false;

    // Update is called once per frame
    protected virtual void Update()
    {
        if (IsDebug)
        {
            // The orientation is only tracked while IsDebug is set.
            if (Screen.width < Screen.height)
            {
                screenHeight = true;
            }
            else
            {
                screenHeight = false;
            }

            // The camera moves only when the orientation differs from the last one applied.
            // Because screenHeight starts true and screenRotateCheck false, the first portrait
            // debug frame applies the portrait layout.
            if (screenHeight != screenRotateCheck)
            {
                OrientationCheck();
            }
        }
    }

    public void TitleButton()
    {
        Pause = false;
        Time.timeScale = 1.0f;
        // Leaving for the title screen blocks serving again until ServeInterval clears the flag.
        serveInterval = true;

        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    /// <summary>
    /// サーブ間隔
    /// </summary>
    public bool serveInterval = true;

    /// <summary>
    /// A coroutine, so it only runs through StartCoroutine; after intervalTime seconds it allows
    /// the next serve.
    /// </summary>
    protected IEnumerator ServeInterval(float intervalTime)
    {
        yield return new WaitForSeconds(intervalTime);
        serveInterval = false;
    }

    /// <summary>
    /// カーブ
    /// </summary>
    public static bool CurveCheck = true;

    /// <summary>
    /// ドロップ
    /// </summary>
    public static bool Drop = true;

    /// <summary>
    /// 端末の向きチェック
    /// </summary>
    private void OrientationCheck()
    {
        // Portrait uses the full-size debug UI and the tall camera anchor; landscape halves the
        // debug UI and uses the wide anchor.
        if (Screen.width < Screen.height)
        {
            debugUIParent.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            mainCamera.transform.SetParent(mainCameraPosHeight);
            screenRotateCheck = true;
        }
        else
        {
            debugUIParent.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 1.0f);
            mainCamera.transform.SetParent(mainCameraPosWide);
            screenRotateCheck = false;
        }

        // Zeroing the local position and rotation snaps the camera exactly onto its new anchor.
        mainCamera.transform.localPosition = Vector3.zero;
        mainCamera.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    protected void NextStage()
    {
        // When no life can be spent, the shop opens and nothing else changes, including
        // StageNumCheck.
        if (!LifeManager.UseLife(1))
        {
            lifeShopDialog.SetActive(true);
            return;
        }

        StageGame = true;
        // StageNumCheck indexes the stage about to be played: with a value of 3 it loads
        // stageMsts[3] and then becomes 4.
        StageMst nextStage = StageSelectManager.stageMsts[StageMst.StageNumCheck];
        if (nextStage.stageType == StageMst.StageType.TrainingStage)
        {
            StageMst.TrainingStageCheck = true;
            // For training stages stageNumber selects the training menu; for gimmick stages it
            // selects the gimmick number.
            TrainingSelectManager.menu = (TrainingGameController.TrainingMenu)nextStage.stageNumber;
            TrainingGameController.MaxTime = nextStage.trainingTime;
            TrainingGameController.trainingLevel = nextStage.trainingLevel;
            TrainingGameController.ClearCount = nextStage.score;

            SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
        }
        else
        {
            StageMst.TrainingStageCheck = false;
            if (nextStage.stageType == StageMst.StageType.GimmickStage)
            {
                PlayGameController.GimmickGame = true;
                PlayGameController.GimmickNumber = nextStage.stageNumber;
            }
            else
            {
                PlayGameController.GimmickGame = false;
            }
            // The opponent, points and set count are set for both normal and gimmick stages.
            EnemyRacket.setNumber = nextStage.enemyNumber;
            EnemyRacket.aiNumberSet = true;
            PlayGameController.WinSetPoint = nextStage.score;
            PlayGameController.SetCount = nextStage.set;

            SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
        }

        // Incremented after the scene change is requested, so it already points at the following
        // stage.
        StageMst.StageNumCheck++;
    }

    /// <summary>
    /// Logs the result, then records it with the play time truncated to whole seconds (75.9 becomes
    /// 75) and fixed zero error fields, then sends the user data.
    /// </summary>
    protected void SendResultStage(int stageNumber, int continueCount, int sendPlayerID, string sendSetPoint, int sendResult, float sendPlayTime)
    {

        Debug.Log("ステージ番号" + stageNumber + "コンティニュー回数" + continueCount + "使用ラケット" + sendPlayerID + "スコア" + sendSetPoint + "結果プレイ時間" + sendPlayTime);

        JALNEDOR.GameHistory.InsertGameStage(
                    stageNumber: stageNumber,
                    continueCount: continueCount,
                    playerRacketId: sendPlayerID,
                    setPoint: sendSetPoint,
                    result: sendResult,
                    playTime: (int)sendPlayTime,
                    error: 0,
                    errorMessage: string.Empty
                );

        JALNEDOR.TableTennis3DUser.TableTennis3DUserManager.Send();
    }

    public virtual void TouchIsGrip()
    {
        // A static toggle, so the grip setting is shared by every controller and carries into
        // later scenes.
        RacketTouchGrip = !RacketTouchGrip;
    }
}
