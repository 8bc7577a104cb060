/*
 * Runs a training session: setup, the countdown timer, results, continues, and the pause, retry
 * and exit buttons. Initialize reads the chosen menu, configures that menu's checks, time limit
 * and clear target, and leaves play paused until a countdown or a tutorial dialog releases it.
 * Update counts time down; at zero it ends the game and asks trainingCheck to decide, which leads
 * to Result. Result either shows and sends the outcome or offers a continue. Continue spends coins
 * and reloads the scene, and static fields carry the score and continue count across that reload
 * for Initialize to read.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// トレーニングゲーム進行管理
/// 敵の動き
/// ボールの発射
/// テキストを管理
/// </summary> 
public class TrainingGameController : GameControllerBase
{
    //ポイントメニュー-------------------------
    public static int trainingLevel;//今回のゲームのメニュー内容
    /// <summary>
    /// Retraining subtracts this from SaveData.PointCount.
    /// </summary>
    public static int trainingCost;//練習しなおすために使うポイント

    /// <summary>
    /// Static fields keep their values across scene reloads. DebugTrainingSet and the Tutorial menu
    /// overwrite MaxTime.
    /// </summary>
    public static float intervalTime = 0.8f;//次のサーブまでの間隔
    public static float MaxTime = 30f;
    /// <summary>
    /// Static, so it lives on when Continue reloads the Training scene. ResultAction and a start
    /// that is not a continue set it back to 0.
    /// </summary>
    private static int CointinueCount = 0;//誰かに落とされてしまった時にコンティニューできるかどうかの記録用
    /// <summary>
    /// Index of the tutorial dialog being shown. TutorialDialogDisplay sets it back to 0 once every
    /// dialog has been passed.
    /// </summary>
    public static int TutorialNumber = 0;
    /// <summary>
    /// Set by Continue before the reload, then read and cleared by Initialize.
    /// </summary>
    private static bool UseContinueCheck = false;//使い終わったかどうかの記録用
    /// <summary>
    /// Score to restore after a continue reload. Continue sets it, Initialize reads it, and
    /// ResultAction and a start that is not a continue set it to 0.
    /// </summary>
    private static int ContinuePoint;//練習途中で落とされてしまったときにコンティニューで使う過去の点数
    /// <summary>
    /// Target shown as "score/ClearCount". Reaching it in ClearCountAdd ends the game.
    /// </summary>
    public static int ClearCount = 0;

    public enum TrainingMenu
    {
        Break,//壁
        Snipeing,//エッジ狙い
        Spin,//回転
        Rally,//レシーブ
        Smash,//強打
        Ring,//リング
        Tutorial,//チュートリアル
    }
    [Header("----------TrainingGameController----------")]
    public TrainingMenu menu;

    [SerializeField]
    private TrainingCheck trainingCheck;//トレーニングの達成度
    [SerializeField]
    private BallMove ball;
    [SerializeField]
    private GameObject boundMark;//ボールが当たらなければいけない印
    [SerializeField]
    private EnemyRacket enemy;
    [SerializeField]
    private Text trainingHintText;
    [NonSerialized]
    public bool ballServe;//現在サーブ中かどうか
    public bool trainingEnd;//今回のトレーニングが終わったかどうか
    private float time;
    private bool countEnd;
    private int nowPoint;//トレーニング開始時のポイント記録用

    /// <summary>
    /// Keys passed to Localization.GetText, looked up by the menu's integer value.
    /// </summary>
    string[] trainingHints = new string[] { "123", "124", "125", "126", "22", "24"};//トレーニングスタートの際の簡単な指導用

    //チュートリアル-------------------------
    [HeaderAttribute("チュートリアル")]
    [SerializeField]
    private TutorialCheck tutorialCheck;//チュートリアルの達成度
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private GameObject startCount;//ゲーム開始時のカウントのオブジェクト
    [SerializeField]
    private GameObject tutorialDemoObje;//チュートリアル説明時にボールを発射できないようにする用
    [SerializeField]
    private GameObject tutorialDialog;//チュートリアルの時に表示させるボードを表示させる親オブジェクト
    [SerializeField]
    private GameObject tutorialUIParent;//チュートリアルの時に使うUIを表示させる親オブジェクト
    [SerializeField]
    private GameObject tutorialEndButton;//チュートリアルの時に表示される終了ボタン
    [SerializeField]
    private GameObject trainingSelectButton;//チュートリアルの時に表示させないボタン達
    [SerializeField]
    private Text clearCheckText;//クリア度を表示するテキスト
    public GameObject[] tutorialDialogs;//チュートリアルでの説明用のダイアログ内容
    [NonSerialized]
    public int sendScore;//送る点数
    /// <summary>
    /// Stays at 2 unless ClearCheck changes it.
    /// </summary>
    private int sendResult = 2;//押されたボタン種類記録用 0:クリア 1:諦めた 2:時間切れ
    private int sendPlayerID;
    public static int sendTrainingID;
    private float sendPower;
    private float sendSpin;
    private float sendControl;
    private float sendStamina;
   
    /// <summary>
    /// Accumulates only while the game is running and is sent as whole seconds.
    /// </summary>
    private float sendPlayTime;//プレイ時間
                                //強打トレーニング----
    [SerializeField]
    private RallyCheck rallyCheck;

    public float[] addStatus = new float[4];
    //リタイア--------
    [SerializeField]
    private Image retryButtonImage;
    [SerializeField]
    private GameObject retryButton;
    [SerializeField]
    private GameObject retryButton_nonPoint;
    [SerializeField]
    private Text costPointText;
    [SerializeField]
    private GameObject coinShop;//コインがなかった時に出すショップ

    //コンティニュー--
    [SerializeField]
    private GameObject continueDialog;
    [SerializeField]
    private Text continueText;
    [SerializeField]
    private Text needCoinText;

    //特定トレーニングコンテンツ---
    [SerializeField]
    private StageContensCheck stageContensCheck;

    [SerializeField]
    private GameObject coinGetNotice;
    [SerializeField]
    private Text coinGetText;

    //デバック用
    [SerializeField]
    private int debugTrainingLevel;
    [SerializeField]
    private GameObject debugParent;

    void Awake()
    {
        // Set in Awake so the flag is already in place before any Start runs.
        Training = true;//自分がトレーニングと認識させる
    }

    //初期化
    protected override void Start()
    {
        Initialize();
        debugParent.SetActive(IsDebug);
    }

    //通常ゲームと違って入射を0から始めることにしたのでサーブインターバル中も動いてほしいためにここで処理を行う
    protected override void Update()
    {
        // The base update runs on every frame, even when the checks below return early.
        base.Update();

        if (!gameEnd)
        {
            sendPlayTime += Time.deltaTime;
        }

        //ポイントがゲーム中に入手できたらここで更新
        if (gameEnd && SaveData.PointCount > nowPoint)
        {
            nowPoint = SaveData.PointCount;
            PointCheck(nowPoint);//タップジョイポイントのテキストを更新するために呼び出す
        }

        //移動停止中は動かさない　終了処理中も動かさない
        if (gameEnd || Pause || menu == TrainingMenu.Tutorial)
            return;

        // Time only counts down while not paused, so the start countdown and dialogs use none of
        // it.
        time -= Time.deltaTime;
        if (time <= 0f)
        {
            time = 0;
            gameEnd = true;
            // During a serve the end check is left to BallServeSet, which calls GameEndCheck after
            // the serve.
            if (!ballServe)
            {
                trainingCheck.GameEndCheck(new System.Action(() =>
               {
                   Result();
               }));
            }
        }

        // Shows seconds with one decimal. For example, 12.37 gives "12" + "." + floor(123.7 - 120)
        // = "12.3".
        timeText.text = ((int)time).ToString() + "." + Math.Abs(Mathf.Floor((time * 10) - ((int)time * 10)));
    }

    //初期化
    private void Initialize()
    {
        trainingEnd = false;
        SoundManager.PlayBgm(SoundName.Bgm.BGM_GameTraining.ToString());

        sendPlayerID = SaveData.UseRacket;
        sendPower = RacketData.powerRank;
        sendSpin = RacketData.spinRank;
        sendControl = RacketData.controlRank;
        sendStamina = RacketData.staminaRank;

        menu = TrainingSelectManager.menu;//トレーニングセレクトから手渡された種類を確認

        //表示等の説明
        timeText.transform.parent.gameObject.SetActive(true);
        trainingHintText.gameObject.SetActive(true);
        clearCheckText.gameObject.SetActive(true);

        //各トレーニングの設定
        switch (menu)
        {
            case TrainingMenu.Break:
                //呼び出し方注意
                if (!StageGame && IsDebug)
                {
                    // Only outside stage play in debug builds, MaxTime and ClearCount come from
                    // the per-level arrays at debugTrainingLevel.
                    DebugTrainingSet(trainingCheck.breakTime, trainingCheck.BreakeClearScore);
                }

                trainingCheck.BreakObjeSet();

                break;
            case TrainingMenu.Snipeing:
                //呼び出し方注意
                if (!StageGame && IsDebug)
                {
                    DebugTrainingSet(trainingCheck.snipeingTime, trainingCheck.SnipeingClearScore);
                }

                trainingCheck.SnipeingObjeSet();

                boundMark.GetComponent<Collider>().enabled = true;

                // A kinematic body with gravity off keeps the mark fixed while giving its enabled
                // collider a Rigidbody.
                boundMark.gameObject.AddComponent<Rigidbody>();
                boundMark.GetComponent<Rigidbody>().useGravity = false;
                boundMark.GetComponent<Rigidbody>().isKinematic = true;
                break;
            case TrainingMenu.Spin:
                //呼び出し方注意
                if (!StageGame && IsDebug)
                {
                    DebugTrainingSet(trainingCheck.spinTime, trainingCheck.SpinClearScore);
                }

                trainingCheck.SpinCheckSet();
                break;
            case TrainingMenu.Rally:
                //呼び出し方注意
                if (!StageGame && IsDebug)
                {
                    DebugTrainingSet(trainingCheck.rallyTime, trainingCheck.RallyClearScore);
                }

                rallyCheck.gameObject.SetActive(true);
                break;
            case TrainingMenu.Smash:

                break;
            case TrainingMenu.Ring:

                break;
            case TrainingMenu.Tutorial:
                TutorialDialogDisplay(TutorialNumber);//TutorialNumberは0
                timeText.gameObject.SetActive(false);
                timeText.transform.parent.gameObject.SetActive(false);

                // An infinite limit, and Update also returns early for Tutorial, so the tutorial
                // never times out.
                MaxTime = Mathf.Infinity;

                //他のトレーニングとは違って別処理
                startCount.SetActive(false);//カウント用の親オブジェクトを閉鎖
                // Set here so that resuming through PauseButton also clears Pause during the
                // tutorial.
                countEnd = true;
                trainingCheck.gameObject.SetActive(false);
                tutorialCheck.gameObject.SetActive(true);
                tutorialUIParent.SetActive(true);
                trainingSelectButton.SetActive(false);
                tutorialEndButton.SetActive(true);

                trainingHintText.gameObject.SetActive(false);
                clearCheckText.gameObject.SetActive(false);
                break;
        }

        clearCheckText.text = "0/" + ClearCount;

        //親クラスのスタートに言っていないことを真上で行う
        base.Start();

        // Nothing moves until CountEnd or TutorialDialogCheck clears Pause.
        Pause = true;//一度動かないようにさせる
        time = MaxTime;
        if (StageGame || menu != TrainingMenu.Tutorial)
        {
            timeText.text = time.ToString();
            StageMst.TrainingStageCheck = true;//トレーニングが始まったことを記録
            startCount.SetActive(false);//カウント用の親オブジェクトを閉鎖

            //特定コンテンツをクリアしているか確認
            if (StageGame)
            {
                stageContensCheck.gameObject.SetActive(true);
                // In stage play the countdown starts only after the content check calls back.
                stageContensCheck.ContensCheck(new System.Action(() =>
               {
                   CountCheck();
               }));
            }
            else if (IsDebug)
            {
                CountCheck();
            }

            trainingHintText.text = Localization.GetText(trainingHints[(int)menu]);
        }

        //ポイントの更新
        nowPoint = SaveData.PointCount;
        costPointText.text = string.Empty;
        PointCheck(nowPoint);//タップジョイポイントのテキストを更新するために呼び出す

        //押したかどうかによって点数を調整
        if (UseContinueCheck)
        {
            // After a continue, the saved score replaces the fresh one and the flag is consumed.
            trainingCheck.scoreCount = ContinuePoint;
            UseContinueCheck = false;
            clearCheckText.text = trainingCheck.scoreCount + "/" + ClearCount;
            Debug.Log("コンティニューー");
        }
        else
        {
            // A start that is not a continue forgets those of a training left through the pause
            // dialog.
            CointinueCount = 0;
            ContinuePoint = 0;
        }
    }

    //ステージ用初期化
    private void CountCheck()
    {
        // The tutorial shows the count object but skips the timed release.
        startCount.SetActive(true);
        if (menu != TrainingMenu.Tutorial)
            StartCoroutine(CountEnd());
    }

    //カウントダウンが終わる処理
    public IEnumerator CountEnd()
    {
        // Waits 4 seconds with the count object shown, then releases play and serves after 0.5
        // seconds.
        yield return new WaitForSeconds(4f);
        Pause = false;
        countEnd = true;
        startCount.SetActive(false);//カウント用の親オブジェクトを閉鎖
        StartCoroutine(ServeInterval(0.5f));
    }

    //ポイントの表示
    private void PointCheck(int point)
    {
        // The point argument is not read. This always shows the full-colour retry button and hides
        // the no-point variant.
        retryButtonImage.color = Color.white;
        retryButton.SetActive(true);
        retryButton_nonPoint.SetActive(false);
    }

    //チュートリアルのダイアログ表示
    public void TutorialDialogDisplay(int number)
    {
        if (number > 0)
            tutorialDialogs[number - 1].SetActive(false);
        Pause = true;
        serveInterval = true;
        // Past the last dialog, the tutorial is marked as played, WorldTourMove is set on the
        // first play only, and the game returns to Title.
        if (TutorialNumber >= tutorialDialogs.Length)
        {
            if (SaveData.TutorialPlay == 0)
            {
                SaveData.WorldTourMove = 1;
            }

            SaveData.TutorialPlay = 1;
            TutorialNumber = 0;
            SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
        }
        else
        {
            tutorialDialog.SetActive(true);
            tutorialDialogs[number].SetActive(true);

            if (SaveData.TutorialPlay == 0)
            {
                // First play only. The first dialog gives no coins, with the flag false, the last
                // gives 30 and the others 5. For example, with 4 dialogs the rewards are 0, 5, 5,
                // 30.
                bool tutorialSing = true;
                int tutorialCoin = 5;

                if (TutorialNumber >= tutorialDialogs.Length - 1)
                {
                    tutorialCoin = 30;
                }

                if (TutorialNumber == 0)
                {
                    tutorialSing = false;
                    tutorialCoin = 0;
                }

                TutorialCheck.SendTutorialNumber(number + 1, tutorialSing, tutorialCoin, coinGetNotice, coinGetText);
            }
            // Every dialog except the last shows the demo object, which blocks ball launches.
            if (TutorialNumber < tutorialDialogs.Length - 1)
            {
                tutorialDemoObje.SetActive(true);
            }
        }
    }

    public void TutorialDialogCheck()
    {
        Pause = false;
        StartCoroutine(ServeInterval(1));

        if (TutorialCheck.ServeTutorial)
        {
            enemy.gameObject.SetActive(false);
            ball.StartSet();
        }
        else
        {
            enemy.gameObject.SetActive(true);
            ball.StartSet();
        }

        if (TutorialNumber == 2)
        {
            // At tutorial step 2, the enemy AI is reset to number 0 and then set from
            // tutorialCheck's enemy.
            EnemyRacket.setNumber = 0;
            enemy.AINumber = EnemyRacket.setNumber;
            enemy.AISet(tutorialCheck.enemy.AINumber);
        }
    }

    //サーブの説明が終わったときの
    public void DemoCheck()
    {
        if (TutorialCheck.ServeTutorial)
        {
            enemy.gameObject.SetActive(false);
        }
    }

    //ゲームを止めるかどうか
    public void DemoPause(bool pause)
    {
        Pause = pause;
        if (pause)
        {
            ball.StartSet();
            serveInterval = true;
        }
    }

    //ボールをサーブに戻す
    public IEnumerator BallServeSet(Action action = null)
    {
        if (menu == TrainingMenu.Rally)
        {
            // In Rally the score is the best rally so far. ClearCountAdd updates the text and ends
            // the game when the target is reached.
            if (trainingCheck.rallyCount > trainingCheck.scoreCount)
            {
                trainingCheck.scoreCount = trainingCheck.rallyCount;
                ClearCountAdd(trainingCheck.scoreCount);//ここでTextの情報を更新している
                sendScore = trainingCheck.scoreCount;
            }

            trainingCheck.rallyCount = 0;//ここでも一応更新をしている
        }

        mainCamera.MoveReset();

        // A new serve is scheduled only if the game has not ended. The callback and the end check
        // run in both cases.
        if (!gameEnd)
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ServeInterval(intervalTime));
        }

        if (action != null)
        {
            action();
        }

        trainingCheck.GameEndCheck(new System.Action(() =>
       {
            Result();
        }));
    }

    //終わった際の速度上昇でボールがサーブの位置まで戻しに行く(まだ使ってない)
    protected void TrainingEnd(Action action = null)
    {
        if (action != null)
        {
            action();
        }
    }

    //クリア度を加算
    public void ClearCountAdd(int count)
    {
        // Any count at or above the target ends the game.
        if (count >= ClearCount)
        {
            gameEnd = true;
        }
        clearCheckText.text = count + "/" + ClearCount;
    }

    //成功していれば
    public void ClearCheck(bool clear)
    {
        if (clear)
        {
            sendResult = 0;
            //ステージが始まっていれば
            Debug.Log(StageGame);
            if (StageGame)
            {
                //ハートクリア処理
                if (SaveData.StageClearLoad(StageMst.StageNumCheck) == 0) {
                    if (SaveData.LifeCount < ServerSave.LifeMax)
                    {
                        LifeManager.LifeAdd(1);
                    }
                }

                SaveData.StageClearRecord(StageMst.StageNumCheck, 1);//クリアしたことを記録

                StageMst.StageMaxClearCheck();//存在する中で一番大きい利用済みのステージを探してくる
                              //開放ラケットがあるかどうか
                int openCount = 0;//開いた護部の数
                int checkCount = 0;//次に開放に変わるサーチ位置の確認用
                // Counts unlocked type-0 entries in array order up to the first locked one, whose
                // index is checkCount. For example, entries 0 and 1 unlocked and 2 locked give
                // openCount 2, so reaching stage UnLockNumberStage[2] unlocks entry 2.
                for (int i = 0; i < RacketData.racketModlData.Length; i++)
                {
                    //ラケットだったら
                    if (RacketData.racketModlData[i].getType == 0)
                    {
                        if (SaveData.RacketOpenLoad(RacketData.racketModlData[i].racketID) == 1)
                        {
                            openCount++;
                        }
                        else
                        {
                            checkCount = i;
                            break;
                        }
                    }
                }

                if (openCount < RacketData.UnLockNumberStage.Length && StageMst.StageNumCheck == RacketData.UnLockNumberStage[openCount])
                {
                    SaveData.RacketOpenRecord(RacketData.racketModlData[checkCount].racketID, 1);
                    Debug.Log("ラケット開放!!!!");
                }
            }
        }
        else
        {
            // A failure becomes 1 only if no clear was recorded earlier.
            if (sendResult != 0)
                sendResult = 1;
        }
    }

    //コンティニューのチェック
    private void ContinueCheck()
    {
        if (menu == TrainingMenu.Rally)
        {
            // Rally shows a different message once a continue has been used.
            if(CointinueCount >= 1)
            {
                continueText.text = Localization.GetText("130");
            }
            else
            {
                continueText.text = Localization.GetText("129");
            }
        }
        else
        {
            continueText.text = Localization.GetText("128");
        }

        needCoinText.text = "× " + ServerSave.ContinueCost;
        continueDialog.SetActive(true);
        Pause = true;
        // timeScale 0 freezes play while the dialog is open.
        Time.timeScale = 0;

        continueDialog.SetActive(true);
    }

    //コンティニュー
    public void Continue()
    {
        // The count rises even when coins are short and the shop opens instead.
        CointinueCount++;

        if (SaveData.CoinCount < ServerSave.ContinueCost)
        {
            coinShop.SetActive(true);
        }
        else
        {
            Pause = false;
            Time.timeScale = 1;
            UseContinueCheck = true;
            if (menu == TrainingMenu.Rally)
            {
                // Rally lowers the target by 4 after a continue. A result of 0 or below becomes 1,
                // e.g. 3 gives -1, which becomes 1.
                ClearCount -= 4;
                if (ClearCount <= 0)
                {
                    ClearCount = 1;
                }
            }
            else
            {
                // Other menus restore 90% of the target, rounded down. For example, a target of 25
                // gives 22.
                ContinuePoint = Mathf.FloorToInt(ClearCount * 0.9f);

                continueDialog.SetActive(false);
            }

            // Coins are deducted and the spend recorded before the Training scene reloads.
            SaveData.CoinCount = SaveData.CoinCount - ServerSave.ContinueCost;

            JALNEDOR.GameHistory.InsertDiamondUse("コンティニュー", 3, ServerSave.ContinueCost, SaveData.CoinCount, 1, string.Empty, null, null);

            SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
        }
    }

    //コンティニューしないをチェック
    public void ContinueCancel()
    {
        continueDialog.SetActive(false);
        trainingCheck.ResultDialogActive(false);
        Pause = false;
        Time.timeScale = 1;

        // Declining ends the session as though the result were final.
        ResultAction();
    }

    //リザルトを表示する
    private void Result()
    {
        // A true result shows the result dialog and sends it. A false result offers a continue
        // instead.
        if (trainingCheck.Result(menu))
        {
            trainingCheck.ResultDialogActive(true);

            ResultAction();
        }
        else
        {
            ContinueCheck();
        }
    }

    //リザルトを出して呼び出すこと
    private void ResultAction()
    {
        // Clears every static continue field so the next session starts fresh.
        trainingEnd = true;
        SendResult();
        UseContinueCheck = false;
        ContinuePoint = 0;
        CointinueCount = 0;
            
    }

    /// <summary>
    /// 一時停止ボタン
    /// </summary>
    public void PauseButton()
    {
        // Pauses if either Pause is off or time is running. Resuming restores timeScale but keeps
        // Pause until the countdown has ended.
        if (Pause == false || Time.timeScale > 0)
        {
            Pause = true;
            Time.timeScale = 0;
            PauseDialog.SetActive(true);
        }
        else
        {
            //止める際にゲームが止まっていましたが終わった後ならば動かしてあげる
            if (countEnd)
            {
                Pause = false;
            }

            Time.timeScale = 1;
            PauseDialog.SetActive(false);
        }
    }

    /// <summary>
    /// ステージセレクトに戻る
    /// </summary>
    public void StageSelectButton()
    {
        AdShow(() =>
        {
            Pause = false;
            Time.timeScale = 1;
            serveInterval = true;
            SceneChange.FadeCanvasGroup(SceneName.StageSelect.ToString());
        });
    }

    /// <summary>
    /// 戻るボタン(ポーズダイアログ用のメソッド)
    /// </summary>
    public void PauseStageSelectButton()
    {
        // Sends whatever result is current, 2 unless ClearCheck changed it, before leaving.
        SendResult();

        StageSelectButton();
    }

    /// <summary>
    /// 次のトレーニングをスタートさせる
    /// </summary>
    public void NextLevelButton()
    {
        NextStage();
    }

    /// <summary>
    /// 結果を送る
    /// </summary>
    public void SendResult()
    {
        if (StageGame)
        {
            // Stage play reports through the base class with the stage number and continue count.
            // Otherwise the raw score and racket ranks are sent.
            SendResultStage(StageMst.StageNumCheck, CointinueCount, sendPlayerID, sendScore.ToString(), sendResult, (int)sendPlayTime);
        }
        else
        {
            //素点を送る分
            JALNEDOR.GameHistory.InsertGameTraining(sendTrainingID, sendPlayerID, sendScore, sendResult, 0, (int)sendPower, (int)sendSpin, (int)sendControl, (int)sendStamina, 0, string.Empty, null, null);

            JALNEDOR.TableTennis3DUser.TableTennis3DUserManager.Send(null, null);
        }
    }

    /// <summary>
    /// 練習しなおす
    /// </summary>
    public void TrainingResetButton()
    {
        // Costs one heart, and opens the heart shop when there are too few. The scene reload waits
        // for the ad.
        if (!LifeManager.UseLife(1))//ハートが足りない場合
        {
            lifeShopDialog.SetActive(true);
        }
        else
        {
            AdShow(() =>
            {
                Pause = false;
                Time.timeScale = 1;
                serveInterval = true;
                SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
            });
        }
    }

    /// <summary>
    /// 難易度変えないで練習しなおす
    /// </summary>
    public void Retraining()
    {
        if (!LifeManager.UseLife(1))//ハートが足りない場合
        {
            lifeShopDialog.SetActive(true);
        }
        else
        {
            AdShow(() =>
            {
                serveInterval = true;
                // Unlike TrainingResetButton, this also spends trainingCost points and counts a
                // play.
                SaveData.PointCount -= trainingCost;
                SaveData.TrainingPlayCount++;
                SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
            });
        }
    }

    /// <summary>
    /// チュートリアルスキップ
    /// </summary>
    public void TutorialEndButton()
    {
        // Skipping marks the tutorial as played, as finishing it does.
        if(SaveData.TutorialPlay == 0)
        {
            SaveData.WorldTourMove = 1;
        }

        SaveData.TutorialPlay = 1;
        Pause = false;
        Time.timeScale = 1;
        serveInterval = true;
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    /*デバック用(手動)処理------------*/
    private void DebugTrainingSet(int[] times,int[] scores)
    {
        // debugTrainingLevel must be a valid index in both arrays.
        trainingLevel = debugTrainingLevel;
        MaxTime = times[debugTrainingLevel];//デバック値
        ClearCount = scores[debugTrainingLevel];
    }

    //デバック表示用のUI表示
    public void DebugUIActiveChenge()
    {
        DebugUIActive = !DebugUIActive;
        debugUIParent.SetActive(DebugUIActive);
    }

    //デバック用のサブカメラのアクティブ化
    public void SubCameraActiveChenge()
    {
        SubCameraActive = !SubCameraActive;
        subCameraParent.SetActive(SubCameraActive);
    }

    //デバックように視点を１と２に分けます
    public void SubCameraChenge()
    {
        // Switches between the two sub cameras and records which one is active.
        if (subcamera1.activeInHierarchy)
        {
            subcamera1.SetActive(false);
            subcamera2.SetActive(true);
            subCameraNumber = 1;
        }
        else
        {
            subcamera2.SetActive(false);
            subcamera1.SetActive(true);
            subCameraNumber = 0;
        }
    }

    //広告表示
    private void AdShow(Action endAction)
    {
        // With no ad instance the action runs at once. Otherwise it runs when the ad finishes.
        if (AdInterstitial.Instance == null)
        {
            endAction();
            return;
        }

        AdInterstitial.Instance.Show(() =>
        {
            if (endAction != null)
                endAction();
        });
    }
}
