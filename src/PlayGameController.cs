/*
 * Runs one table-tennis match scene from the opening status display to the final result. Start
 * reads the static mode flags (stage, level select or normal) to set rules, serve order, status
 * panel and visible buttons, and keeps play paused until a status-panel callback starts a
 * coroutine that unpauses. After each rally, RallyEnd either replays the serve through Let or
 * calls GameReset. GameReset advances the serve rotation and side changes and schedules the next
 * serve with a delay built up in addInterval. serverIsPlayer, firstServerIsPlayer,
 * serveChengeCount and addInterval are shared across these steps. Navigation buttons all pass
 * through AdShow and restore the time scale before loading another scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayGameController : GameControllerBase {
    #region インスペクター表示

    [HeaderAttribute("----------PlayGameController----------")]

    [SerializeField]
    private PlayerRacket player;

    [SerializeField]
    private EnemyRacket enemy;

    [SerializeField]
    private BallMove ball;

    [SerializeField]
    private EnemyStatusCheck enemyStatusCheck;

    [SerializeField]
    private StageContensCheck stageContentsCheck;

    [SerializeField]
    private EnemyStatusCheck cpuBattleStatusCheck;

    [SerializeField]
    private ScoreBoard scoreBoard;

    [SerializeField]
    private GimickManager gimmickManager;

    /// <summary>
    /// Seconds accumulated in Update until gameEnd is set, using scaled time, so time spent paused
    /// at timeScale 0 adds nothing; SendResult truncates it to whole seconds.
    /// </summary>
    private float playTime;

    /// <summary>
    /// Start copies SetCount and WinSetPoint into it only in stage and level-select modes;
    /// GameReset asks it whether a point just closed a set and whether the score is in deuce.
    /// </summary>
    public PointManager pointManager;

    #endregion インスペクター表示

    #region パブリック変数

    /// <summary>
    /// ゲームするギミックの数値
    /// </summary>
    public static int GimmickNumber = 2;

    /// <summary> 自分のポイントか </summary>
    public bool pointIsPlayer;

    /// <summary> コンティニューしたセットか </summary>
    [System.NonSerialized]
    public bool continueSet;

    /// <summary> チャンレンジモードかどうか </summary>
    public static bool GimmickGame ;

    /// <summary> ゲームプレイ中のギミックのLv参照用の変数 </summary>
    public static int GimmickLevel ;

    /// <summary>
    /// Static points-to-win-a-set value, default 11; it reaches pointManager only in stage and
    /// level-select modes.
    /// </summary>
    public static int WinSetPoint = 11;

    /// <summary>
    /// Static number of sets, default 3, copied into pointManager under the same two modes as
    /// WinSetPoint.
    /// </summary>
    public static int SetCount = 3;

    public static float ballSize = 1;
    #endregion パブリック変数

    #region プロテクト変数

    [SerializeField]
    protected Transform stage;

    #endregion プロテクト変数

    #region プライベート変数

    /// <summary> サーブを変更するカウント </summary>
    private int serveChengeCount;

    /// <summary> サーブ待機の時間確保用 </summary>
    private float addInterval;

    /// <summary>
    /// Backing value for ContinueCheck; SendResult reports it as the continue count for stage
    /// results.
    /// </summary>
    private int continueCheck;

    /// <summary>
    /// Who serves first in the current set; SetChenge flips it at each side change, and in
    /// level-select mode Start replaces the inspector value with a coin toss.
    /// </summary>
    [SerializeField]
    private bool firstServerIsPlayer = true;

    /// <summary>
    /// Current server; after every reset pointIsPlayer is set to its negation.
    /// </summary>
    private bool serverIsPlayer = true;

    /// <summary> 1プレイ中のセットのスコア保存用変数 </summary>
    private string sendSetPoint = "";

    /// <summary> 保存するゲームの勝敗 0は勝利1は敗北2はベスト8止まり </summary>
    private int sendResult = 2;

    [SerializeField]
    private GameObject playerServeUI;

    [SerializeField]
    private GameObject enemyServeUI;

    [SerializeField]
    private GameObject stageTutorialDialog;

    /// <summary>
    /// ButtonsChenge makes exactly one of these three groups visible, chosen by the game mode.
    /// </summary>
    [SerializeField]
    private GameObject[] gameButtons;

    [SerializeField]
    private GameObject[] challengeButtons;

    [SerializeField]
    private GameObject[] cpuBattleButtons;

    #endregion プライベート変数

    #region デバッグ表示

    /// <summary>
    /// サーブが切り替わるまでのインターバル
    /// </summary>
    public float serveIntervalTime = 0.5f;

    /// <summary>
    /// 判定が出るまでのインターバル
    /// </summary>
    [SerializeField]
    private float judgeAnimTime = 2.5f;

    /// <summary>
    /// サーブが切り替わる演出のインターバル
    /// </summary>
    [SerializeField]
    private float serveChengeAnimTime = 3.5f;

    /// <summary>
    /// テーブルテニスで使用する情報の送信用
    /// 1プレイのプレイ時間
    /// </summary>
    private float sendPlayTime;

    /// <summary>
    /// テーブルテニスで使用する情報の送信用
    /// 対戦相手のID
    /// </summary>
    private int sendEnemyID;

    /// <summary>
    /// テーブルテニスで使用する情報の送信用
    /// 使用したラケットのID
    /// </summary>
    private int sendPlayerID;

    /// <summary>
    /// テーブルテニスで使用する情報の送信用
    /// ステージ番号
    /// </summary>
    private int sendStageNumber;

    /// <summary>
    /// テーブルテニスで使用する情報の送信用
    /// コンティニューした回数
    /// </summary>
    private int sendContinueCount;

    /// <summary>
    /// テーブルテニスで使用する情報の送信用
    /// 難易度
    /// </summary>
    private int sendDifficulty;

    /// <summary>
    /// テーブルテニスで使用する情報の送信用
    /// 1セット当たりのポイント数
    /// </summary>
    private int sendPoinsNumber;


    /// <summary>
    /// Parent of the debug controls; Start shows it only when IsDebug is set.
    /// </summary>
    [SerializeField] [Header("Debug用")]
    private GameObject activeChengeParent;

    [SerializeField]
    private Toggle curveToggle;

    [SerializeField]
    private Toggle lobToggle;

    [SerializeField]
    private Toggle cameraAngleToggle;

    [SerializeField]
    private Toggle cameraPosToggle;

    [SerializeField]
    private GameObject rateDialog;

    [SerializeField]
    private SecondRateDialog secondRateDialog;

    #endregion デバッグ表示

    #region プロパティ

    /// <summary>
    /// Set from outside this class; read once in SendResult as the stage continue count.
    /// </summary>
    public int ContinueCheck {
        get {
            return continueCheck;
        }
        set {
            continueCheck = value;
        }
    }

    /// <summary> addIntervalの取得 </summary>
    public float GetAddInterval {
        // Awake fills this with 3.0 using the defaults, and GameReset recomputes it after every
        // rally.
        get {
            return addInterval;
        }
    }
    /// <summary> サーブ順の取得 </summary>
    public bool ServerIsPlayer {
        get {
            return serverIsPlayer;
        }
    }

    #endregion プロパティ

    #region パブリック関数

    #region 初期化系

    /// <summary>
    /// Turns off training mode and computes the initial serve delay before any Start runs.
    /// </summary>
    private void Awake() {
        Training = false;

        // Extra wait beyond the normal serve interval: 3.5 - 0.5 = 3.0 with defaults; clamped to 0
        // if the interval is not shorter than the banner time.
        addInterval = serveChengeAnimTime - serveIntervalTime;
        if (addInterval <= 0) {
            addInterval = 0;
        }
    }

    protected override void Start() {
         SoundManager.PlayBgm(SoundName.Bgm.BGM_GameNormal.ToString());
        // ステージモードか
        if (StageGame) {
            // Stage rules come from the statics set before the scene loaded.
            pointManager.SetCount = SetCount;
            pointManager.WinSetPoint = WinSetPoint;

            //背景チェック
            sendStageNumber = StageMst.StageNumCheck;

            // ステージギミック４なら
            if (GimmickNumber == 4) {
                // Stage gimmick 4 turns off both camera rotation and camera position following.
                mainCamera.moveRotate = false;
                mainCamera.movePosition = false;
            }
        } else if (LevelSelectGame) {
            pointManager.SetCount = SetCount;
            pointManager.WinSetPoint = WinSetPoint;

            // サーブ順の保存
            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                firstServerIsPlayer = true;
            }
            else
            {
                firstServerIsPlayer = false;
            }

            //最後に戦ったCPU対戦相手の保存
            SaveData.LastCPUBattleEnemy = EnemyRacket.setNumber;
        }
        // エネミーIDの保存
        sendEnemyID = EnemyAI.aiPara[EnemyRacket.setNumber].EnemyId + 1;
        // 使用しているプレイヤーのIDの取得
        sendPlayerID = SaveData.UseRacket;

        // Base start runs after the mode-specific rules and IDs are in place, and before the debug
        // UI and serve flags are set.
        base.Start();
        activeChengeParent.SetActive(IsDebug);
        // デバッグモードなら
        if (IsDebug) {
            // Marks the debug first-run flag as set.
            if (firstChenge == false) {
                firstChenge = true;
            }

		    debugUIParent.SetActive(DebugUIActive);
		    subCameraParent.SetActive(SubCameraActive);
		    curveToggle.isOn = CurveCheck;
		    // subCameraNumber 0 selects the first sub camera and any other value the second;
		    // SubCameraChenge records this so the choice carries into the next scene.
		    if (subCameraNumber == 0) {
			    subcamera1.SetActive(true);
			    subcamera2.SetActive(false);
		    } else {
			    subcamera1.SetActive(false);
			    subcamera2.SetActive(true);
		    }

		    // Lobのゲーム始めの設定
		    if (lobToggle != null) {
			    lobToggle.isOn = Lob;
		    }

		    // カメラの位置の保存チェック用
		    if (cameraAngleToggle != null) {
			    cameraAngleToggle.isOn = mainCamera.moveRotate;
		    }
		    if (cameraPosToggle != null) {
			    cameraPosToggle.isOn = mainCamera.movePosition;
		    }
        } else {
		    debugUIParent.SetActive(false);
		    subCameraParent.SetActive(false);
        }

        // マルチタップ無効
        Input.multiTouchEnabled = false;

        // Each set starts with the first server; the receiving side's flag is its opposite, and
        // Pause holds play until the status coroutine clears it.
        serverIsPlayer = firstServerIsPlayer;
        pointIsPlayer = !serverIsPlayer;
        scoreBoard.ServerLineChenge(serverIsPlayer);
        scoreBoard.ServeCountCheck(serveChengeCount, serverIsPlayer);
        Pause = true;

        // ステージモードならスタータス表示の処理をチェンジ
        if (StageGame) {
            // Each mode shows its own status panel and passes a callback that starts the matching
            // end coroutine, which is what eventually unpauses the match.
            stageContentsCheck.gameObject.SetActive(true);
            stageContentsCheck.ContensCheck(() => {
                StartCoroutine(StageStatusCheckEnd());
            });
        } else if (LevelSelectGame) {
            // Level select writes the CPU opponent's status before showing the panel; the normal
            // branch below does the same with its own panel.
            cpuBattleStatusCheck.StatusWrite(EnemyRacket.setNumber, () => {
                StartCoroutine(StatusCheckEnd());
            });
            cpuBattleStatusCheck.gameObject.SetActive(true);
        } else {
            enemyStatusCheck.StatusWrite(EnemyRacket.setNumber, () => {
                StartCoroutine(StatusCheckEnd());
            });
            enemyStatusCheck.gameObject.SetActive(true);
        }

        // チャレンジモードならチャレンジモード用のギミック
        gimmickManager.gameObject.SetActive(GimmickGame);

        // Runs last so the button groups match the mode flags used above.
        ButtonsChenge();
    }

    #endregion 初期化系

    /// <summary>
    /// プレイ時間の計測
    /// </summary>
    protected override void Update() {
        // Timing stops once gameEnd is set, so post-match screens are not counted.
        if (!gameEnd) {
            playTime += Time.deltaTime;
        }
        base.Update();
    }

    #region ボタンの表示非表示

    private void ButtonsChenge()
    {
        // ステージモードならステージボタンに以外のボタンを非表示
        if (GameControllerBase.StageGame)
        {
            // In stage mode the challenge button group is the one shown.
            for (int i = 0; i < gameButtons.Length; i++)
            {
                gameButtons[i].SetActive(false);
            }
            for (int i = 0; i < challengeButtons.Length; i++)
            {
                challengeButtons[i].SetActive(true);
            }
            for (int i = 0; i < cpuBattleButtons.Length; i++)
            {
                cpuBattleButtons[i].SetActive(false);
            }
        }
        else if (GameControllerBase.LevelSelectGame)
        {
            // CPU対戦モードならCPU対戦ボタン以外のボタンを非表示
            for (int i = 0; i < gameButtons.Length; i++)
            {
                gameButtons[i].SetActive(false);
            }
            for (int i = 0; i < challengeButtons.Length; i++)
            {
                challengeButtons[i].SetActive(false);
            }
            for (int i = 0; i < cpuBattleButtons.Length; i++)
            {
                cpuBattleButtons[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < gameButtons.Length; i++)
            {
                gameButtons[i].SetActive(true);
            }
            for (int i = 0; i < challengeButtons.Length; i++)
            {
                challengeButtons[i].SetActive(false);
            }
            for (int i = 0; i < cpuBattleButtons.Length; i++)
            {
                cpuBattleButtons[i].SetActive(false);
            }
        }
    }

    #endregion ボタンの表示非表示

    #region Updateから
    /// <summary>
    /// サーブ打った時のサーブのカウントをスコアボードに与える
    /// </summary>
    public void ServeHit() {
        // Tells the scoreboard which side just served.
        scoreBoard.ServeHit(serverIsPlayer);
    }

    /// <summary>
    /// ラリーが終了した時のゲームリセット
    /// </summary>
    /// <param name="let">サーブのやり直しかどうか</param>
    /// <returns></returns>
    public IEnumerator RallyEnd(bool let = false, System.Action JudgeAnim = null) {
        // Must be started with StartCoroutine. A judge animation, when given, plays first and the
        // reset waits judgeAnimTime (2.5 s by default, scaled time) so the call is visible.
        if (JudgeAnim != null) {
            JudgeAnim();
            yield return new WaitForSeconds(judgeAnimTime);
        }
        // A let replays the serve without touching score or rotation; otherwise GameReset applies
        // the point. Either way the ball is placed for a new serve afterward.
        if (!let) {
            GameReset();
        } else {
            Let();
        }
        ball.StartSet();
    }
    #endregion Updateから
    #region プレイ場面のスタータスを表示するUi

    /// <summary>
    /// 通常の対戦相手のステータスchenck
    /// </summary>
    /// <returns></returns>
    public IEnumerator StatusCheckEnd() {
        // Keeps the status panel up for 2 s, hides it, then waits 0.5 s more before play.
        yield return new WaitForSeconds(2f);
        if (LevelSelectGame) {
            cpuBattleStatusCheck.gameObject.SetActive(false);
        } else {
            enemyStatusCheck.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.5f);
        Pause = false;
        ball.Initialize();
        // The serve banner and the serve wait both use serveChengeAnimTime, so the first serve
        // waits until the banner hides.
        StartCoroutine(ServeChengeUI(serverIsPlayer));
        StartCoroutine(ServeInterval(serveChengeAnimTime));
    }

    /// <summary>
    /// ステージ中のチェック用
    /// </summary>
    /// <returns>The status check end.</returns>
    public IEnumerator StageStatusCheckEnd() {
        // The stage panel closes itself through its callback, so only the short 0.5 s pause is
        // needed here; stage 1 also opens the tutorial dialog.
        yield return new WaitForSeconds(0.5f);
        Pause = false;
        ball.Initialize();
        StageGameStart();
        if (StageMst.StageNumCheck == 1) {
            stageTutorialDialog.SetActive(true);
        }
    }
    /// <summary>
    /// ステージ中の演出用
    /// </summary>
    public void StageGameStart() {
        // Same banner-plus-wait pair that starts play in the other modes.
        StartCoroutine(ServeChengeUI(serverIsPlayer));
        StartCoroutine(ServeInterval(serveChengeAnimTime));
    }

    #endregion プレイ場面のスタータスを表示するUi
    #region ゲームシーン中での処理

    /// <summary>
    /// ラリーが終了してからのゲーム中の処理
    /// </summary>
    public void GameReset() {
        // Blocks serving until ServeInterval ends, and rebuilds the extra delay from zero for this
        // rally.
        serveInterval = true;
        addInterval = 0;
        // True when this point closed a set. gameEnd is checked immediately after, so a
        // match-ending point goes straight to Result and schedules no next serve.
        if (pointManager.SetChenge(pointIsPlayer)) {
            // セット数を取った時
            if (gameEnd) {
                // ゲーム終了
                Result();
                return;
            } else {
                // ゲームが終了してなければ
                if (!continueSet) {
                    // チェンジの演出を作る

                    SetChenge();
                }
                // A continued set skips the side change here; clearing the flag limits the skip to
                // that one set.
                continueSet = false;
                // Adds banner time so the first serve of the new set waits for SetChenge's banner.
                addInterval += serveChengeAnimTime;
            }
        } else {
            // セット数関係なくポイントを取っただけなら
            // サーブチェンジの確認をする
            serveChengeCount++;

            // サーブ権を変えるかどうか
            if (serveChengeCount >= 2) {
                // 交代する処理
                serveChengeCount = 0;
                // The server changes every two points. For example, count 0 becomes 1 after a
                // point with no change; after the next point it reaches 2, resets to 0 and the
                // server switches, adding 3.5 s for the banner.
                serverIsPlayer = !serverIsPlayer;
                StartCoroutine(ServeChengeUI(serverIsPlayer));
                addInterval += serveChengeAnimTime;
            }
        }

        // サーブの取れた側のフラグの入れ替わり
        pointIsPlayer = !serverIsPlayer;
        // スコアボードのフラグの入れ替わり
        scoreBoard.ServerLineChenge(serverIsPlayer);
        // In deuce the count gets an extra increment, so after a switch it sits at 1 and the next
        // point pushes it to 2, switching the server on every point. With DeuseFlag set, one more
        // second matches the 1 s wait in ServeChengeUI.
        if (pointManager.Deuce) {
            // デュースのサーブ権決定で
            if (Judge.DeuseFlag) {
                addInterval += 1;
            }
            serveChengeCount++;
        }
        // Sent after the deuce adjustment so the scoreboard shows the final count.
        scoreBoard.ServeCountCheck(serveChengeCount, serverIsPlayer);

        // 処理の仕上げ
        serve = false;
        player.StaminaRecovery();
        enemy.StaminaRecovery();

        mainCamera.MoveReset();
        // For example, 0.5 s with no server change, or 0.5 + 3.5 = 4.0 s when the server switched.
        StartCoroutine(ServeInterval(serveIntervalTime + addInterval));
    }

    /// <summary>
    /// コート両側チェンジ
    /// </summary>
    public void SetChenge(bool continueFlag = false) {
        // Swaps court sides by turning the stage 180 degrees about its Y axis.
        Debug.Log("チェンジするよ");
        stage.rotation = Quaternion.Euler(stage.eulerAngles.x, stage.eulerAngles.y + 180, stage.eulerAngles.z);

        // コンティニューしてるしてないで分ける
        if (!continueFlag) {
            // A normal set starts its rotation at 0. A continued set starts at 1 and updates the
            // scoreboard at once, since no GameReset follows to do it.
            serveChengeCount = 0;
        } else {
            serveChengeCount = 1;
            scoreBoard.ServeCountCheck(serveChengeCount, serverIsPlayer);
        }
        // The other side opens the next set, and the current server resets to that side.
        firstServerIsPlayer = !firstServerIsPlayer;
        serverIsPlayer = firstServerIsPlayer;
        StartCoroutine(ServeChengeUI(serverIsPlayer));
    }

    /// <summary>
    /// 試合の結果を保存と送信処理
    /// </summary>
    public void Result() {
        // The rate dialog's return value is ignored; the result is sent whether or not a dialog
        // opened.
        RateCheck(sendResult);
        SendResult();
    }

    /// <summary>
    /// 試合結果の保存
    /// </summary>
    /// <param name="score">Score.</param>
    public void ScoreCheck(string score) {
        // Joins set scores with " , ": adding score A and then score B gives "A , B".
        if (sendSetPoint != string.Empty) {
            sendSetPoint += " , ";
        }

        sendSetPoint += score;
        Debug.Log(sendSetPoint);
    }

    /// <summary>
    /// 試合の勝敗を保存
    /// </summary>
    /// <param name="winPlayer">If set to <c>true</c> win player.</param>
    public void ResultCheck(bool winPlayer) {

        // 0 means a win and 1 a loss; if this never runs, sendResult keeps its initial 2.
        if (winPlayer) {
            sendResult = 0;
        } else {
            sendResult = 1;
        }
    }

    /// <summary>
    /// サーブのやり直し設定
    /// </summary>
    public void Let() {
        // Only the short serve interval, with no score, rotation or banner change.
        serveInterval = true;

        StartCoroutine(ServeInterval(serveIntervalTime));
    }

    /// <summary>
    /// サーブ権交代の演出
    /// </summary>
    /// <param name="isPlayer"></param>
    private IEnumerator ServeChengeUI(bool isPlayer) {
		// In deuce the banner appears one second later, matching the extra second GameReset adds
		// to the serve wait.
		if (Judge.DeuseFlag) {
			yield return new WaitForSeconds(1.0f);
		}
        // Shows the banner of whichever side now serves, for serveChengeAnimTime; scaled-time
        // waits stretch while paused.
        GameObject serverUI = playerServeUI;
        if (!isPlayer) {
            serverUI = enemyServeUI;
        }
        serverUI.SetActive(true);
        yield return new WaitForSeconds(serveChengeAnimTime);
        serverUI.SetActive(false);
    }
    #endregion ゲームシーン中での処理
    #region ポーズUIから
    /// <summary>
    /// 一時停止ボタン
    /// </summary>
    public void PauseButton() {
        // Clears the ball's double-tap count, then toggles pause. timeScale 0 also freezes every
        // WaitForSeconds coroutine and the playTime count.
        ball.doubleTap = 0;
        if (!Pause) {
            Pause = true;
            Time.timeScale = 0;
            PauseDialog.SetActive(true);
        } else {
            Pause = false;
            PauseDialog.SetActive(false);
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// 次のレベルに進む処理
    /// </summary>
    public void NextLevelButton() {
        // 次のレベルに進む前に広告を見る
        AdShow(() => {
            // Runs only after the ad closes. Pause and timeScale are restored because timeScale is
            // global and would otherwise carry into the next scene.
            EnemyRacket.aiNumberSet = true;
            Pause = false;
            Time.timeScale = 1;
            serveInterval = true;

            // ステージモードじゃなかったら
            if (!StageGame) {

                // Advances to the next AI opponent, clamped at the last one. For example, with 10
                // entries an AINumber of 9 stays 9, so the same opponent is replayed.
                if (enemy.AINumber < EnemyAI.aiPara.Count - 1) {
                    EnemyRacket.setNumber = enemy.AINumber + 1;
                } else EnemyRacket.setNumber = enemy.AINumber;

                SaveData.RankingPlayCount++;
                SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
            } else {
                // ステージモードならステージのリミット削除から行うかどうかのダイアログ
                NextStage();
            }
        });
    }

    /// <summary>
    /// ランキングに進む
    /// </summary>
    public void RankingButton() {
        // ランキングに進む前に広告を見る
        AdShow(() => {
            // Same restore-then-load pattern as the other navigation callbacks.
            Pause = false;
            Time.timeScale = 1;
            serveInterval = true;
            SceneChange.FadeCanvasGroup(SceneName.Ranking.ToString());
        });
    }

    /// <summary>
    /// ポーズ中にランキングに進む処理
    /// </summary>
    public void PauseRankingButton() {
        // リザルト送信
        SendResult();
        // Sends the unfinished match first, with sendResult still 2 unless ResultCheck already
        // ran.
        RankingButton();
    }

    /// <summary>
    /// ステージセレクトに移動
    /// </summary>
    public void StageSelectButton() {
        // 移動前に広告を見る
        AdShow(() => {
            Pause = false;
            Time.timeScale = 1;
            serveInterval = true;
            // Restores pause and time scale before fading to stage select.
            SceneChange.FadeCanvasGroup(SceneName.StageSelect.ToString());
        });
    }

    /// <summary>
    ///  ポーズ中にステージセレクトに進む処理
    /// </summary>
    public void PauseStageSelectButton() {
        // リザルト送信
        SendResult();
        // Records the abandoned match before leaving.
        StageSelectButton();
    }

    /// <summary>
    /// レベルセレクトに移動
    /// </summary>
    public void LevelSelectButton() {
        // 移動前に広告を見る
        AdShow(() => {
            Pause = false;
            Time.timeScale = 1;
            serveInterval = true;
            // Restores pause and time scale before fading to level select.
            SceneChange.FadeCanvasGroup(SceneName.LevelSelect.ToString());
        });
    }

    /// <summary>
    ///  ポーズ中にレベルセレクトに進む処理
    /// </summary>
    public void PauseLevelSelectButton() {
        // リザルト送信
        SendResult();
        // Records the abandoned match before leaving.
        LevelSelectButton();
    }

    /// <summary>
    /// チャレンジセレクトに移動
    /// </summary>
    public void ChallengeSelectButton() {
        // 移動前に広告を見る
        AdShow(() => {
            Pause = false;
            Time.timeScale = 1;
            serveInterval = true;
            // Restores pause and time scale before fading to challenge select.
            SceneChange.FadeCanvasGroup(SceneName.ChallengeSelect.ToString());
        });
    }

    /// <summary>
    ///  ポーズ中にチャレンジセレクトに進む処理
    /// </summary>
    public void PauseChallengeSelectButton() {
        // リザルト送信
        SendResult();
        // Records the abandoned match before leaving.
        ChallengeSelectButton();
    }

    /// <summary>
    /// ゲームのリセット処理
    /// </summary>
    public void SceneReset() {
        // Stageモードならライフを使用する
        if(StageGame){
            // 使用できたら次に進む、そうでなければライフ回復ダイアログを表示するフラグにしておく
            if (!LifeManager.UseLife(1)) { lifeShopDialog.SetActive(true); return; };
        }

        // 遷移前に広告を見る
        AdShow(() => {
            // Reloads the game scene after the ad; in stage mode this is only reached once a life
            // was spent.
            EnemyRacket.aiNumberSet = true;
            Pause = false;
            Time.timeScale = 1;
            serveInterval = true;

            SaveData.RankingPlayCount++;
            SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
        });
    }

    #endregion ポーズUIから

    #region 設定ボタン系

    /// <summary>
    /// デバッグ用UIのアクティブ状態変更ボタン
    /// </summary>
    public void DebugUIActiveChenge() {
        // Flips the static flag so the choice survives the scene reload Start reads it in.
        DebugUIActive = !DebugUIActive;
        debugUIParent.SetActive(DebugUIActive);
    }

    /// <summary>
    /// デバッグ用サブカメラの表示切り替え
    /// </summary>
    public void SubCameraActiveChenge() {
        // Flips the static sub-camera flag and applies it.
        SubCameraActive = !SubCameraActive;
        subCameraParent.SetActive(SubCameraActive);
    }

    /// <summary>
    /// ボールの曲がり処理の有効化ボタン
    /// </summary>
    public void CurveChenge() {
        // Flips the static curve flag and syncs its toggle.
        CurveCheck = !CurveCheck;
        curveToggle.isOn = CurveCheck;
    }

    /// <summary>
    /// デバッグ用カメラの切り替え
    /// </summary>
    public void SubCameraChenge() {
        // Swaps cameras based on which is currently active and records the choice in
        // subCameraNumber.
        if (subcamera1.activeInHierarchy) {
            subcamera1.SetActive(false);
            subcamera2.SetActive(true);
            subCameraNumber = 1;
        } else {
            subcamera2.SetActive(false);
            subcamera1.SetActive(true);
            subCameraNumber = 0;
        }
    }

    /// <summary>
    /// ロブかドロップボールか
    /// </summary>
    public void LobOrDrop() {
        // Lob and Drop always end up opposite to each other.
        Lob = !Lob;
        Drop = !Lob;
        lobToggle.isOn = Lob;
    }

    /// <summary>
    /// カメラのアングルを動かすか
    /// </summary>
    public void CameraAngleMove() {
        // The new setting is also copied to a static on CameraMove.
        mainCamera.moveRotate = !mainCamera.moveRotate;
        CameraMove.moveRotateCheck = mainCamera.moveRotate;

        // 動かさない処理なら正面に戻す
        if (!mainCamera.moveRotate) {
            // Only the Y rotation is zeroed; the pitch and roll are kept.
            mainCamera.transform.localRotation = Quaternion.Euler(mainCamera.transform.localEulerAngles.x, 0, mainCamera.transform.localEulerAngles.z);
        }
        cameraAngleToggle.isOn = mainCamera.moveRotate;
    }

    /// <summary>
    /// Toggles camera position following; when turned off, the camera's local X returns to 0 while
    /// Y and Z are kept.
    /// </summary>
    public void CameraPosMove()
    {
        mainCamera.movePosition = !mainCamera.movePosition;
        CameraMove.movePositionCheck = mainCamera.movePosition;

        // 動かさない処理なら正面に戻す
        if (!mainCamera.movePosition)
        {
            mainCamera.transform.localPosition
                = new Vector3(0, mainCamera.transform.localPosition.y, mainCamera.transform.localPosition.z);
        }
        cameraPosToggle.isOn = mainCamera.movePosition;
    }

    /// <summary>
    /// タッチを握った状態にする
    /// </summary>
    public override void TouchIsGrip() {
        // Runs the base grip handling, then applies the grip to the player's racket.
        base.TouchIsGrip();
        player.RacketTouchGripSet();
    }

    #endregion 設定ボタン系

    #region レート、リザルト処理

    /// <summary>
    /// レート処理
    /// </summary>
    /// <param name="result">Result.</param>
    private bool RateCheck(int result) {
        // このアプリの起動回数が足されていく
        SaveData.AppRateCount++;
        // Both counters go up on every match end that reaches RateCheck.
        SaveData.SecondAppRateCount++;

        // レート表示に切り替えていい時なら
        if (ServerSave.RateDialogUse == 1 && SaveData.AppRateFlg == 0 &&
            SaveData.AppRateCount >= ServerSave.RateDialogShowCount) {
            // レート表示へ切り替える
            rateDialog.SetActive(true);
            // The first dialog opens only when the server-side setting is 1, no rating has been
            // recorded and the count has reached the server threshold.
            return true;
        }
        // レート１が終わっていて、レート２が終わってなければ、2回目のレート判定処理
        if (SaveData.AppRateFlg == 1 && SaveData.FirstAppRateFlg == 0) {
            // Once the first rating is done, the second dialog decides whether to open based on
            // the match result.
            return secondRateDialog.Initialize(result);
        }
        return false;
    }

    /// <summary>
    /// Reports the match according to the mode. The stage branch returns early, so the user-info
    /// send at the end runs only for level-select, normal and challenge matches.
    /// </summary>
    private void SendResult() {
        // プレイ時間の取得
        sendPlayTime = playTime;

        // ステージモードならステージ用の試合結果を保存する
        if (StageGame) {
            // コンティニューした回数の取得
            sendContinueCount = ContinueCheck;
            SendResultStage(StageMst.StageNumCheck, sendContinueCount,
                sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime);
            return;
        } else if (LevelSelectGame)
        {
            // 難易度の取得
            sendDifficulty = LevelSelectManager.GetDifficulty;
            // 難易度に設定されているポイント数の取得
            sendPoinsNumber = LevelSelectManager.GetPointsSetNumber;
            // Level-select history also carries the difficulty and the points per set.
            JALNEDOR.GameHistory.InsertGameFree(sendEnemyID, sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime, sendDifficulty, sendPoinsNumber);
        } else {
            // Normal matches report the opponent; challenge matches report the gimmick number and
            // level instead.
            if (!GimmickGame) {
                JALNEDOR.GameHistory.InsertGameNormal(sendEnemyID, sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime);
            } else {
                JALNEDOR.GameHistory.InsertGameChallenge(GimmickNumber, GimmickLevel,
                    sendPlayerID, sendSetPoint, sendResult, (int)sendPlayTime);
            }
        }
        // ユーザー情報の送信
        JALNEDOR.TableTennis3DUser.TableTennis3DUserManager.Send();
    }

    #endregion レート、リザルト処理

    #region インタースティシャル広告

    /// <summary>
    /// プレイ後の移動時にインタースティシャル広告を流す処理
    /// </summary>
    /// <param name="endAction"></param>
    private void AdShow(System.Action endAction) {
        // With no ad instance, the continuation runs at once; otherwise it runs from the ad's
        // close callback.
        if (AdInterstitial.Instance == null) {
            endAction();
            return;
        }
        // 広告の再生処理
        AdInterstitial.Instance.Show(() => {
            // endActionがあったら
            if (endAction != null) {
                endAction();
            }
        });
    }
    #endregion インタースティシャル広告
    #endregion パブリック関数

}
