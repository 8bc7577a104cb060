/*
 * One entry in the scrolling stage list. SelectNodeSet must run first: it stores the manager and
 * stage data, picks the normal, locked or cleared panel, sets its image and the racket-unlock
 * image, and creates the PointerEventData. NodeUpdate returns early until that has happened. After
 * that, NodeUpdate measures the node's vertical distance from the canvas frame in local space,
 * hides the node beyond 350 units, and within 72.5 units reports it to the manager and refreshes
 * the parameter panel. BattleStartButton writes the stored settings into static game state and
 * fades to the training or match scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StageSelectNode : MonoBehaviour {
    /// <summary>
    /// ターゲットポイント表示用オブジェクト
    /// </summary>
    [SerializeField] private GameObject nodeActiveParent;

    /// <summary>
    /// 通常UI
    /// </summary>
    [SerializeField]
    private StageSelectState nextUI;

    /// <summary>
    /// ロックUI
    /// </summary>
    [SerializeField]
    private StageSelectState lockUI;

    /// <summary>
    /// クリア時UI
    /// </summary>
    [SerializeField]
    private StageSelectState clearUI;

    /// <summary>
    /// ラケット開放可能UI
    /// </summary>
    [SerializeField]
    private GameObject racketOpenImage;

    /// <summary>
    /// 目標のスクロール幅
    /// </summary>
    [SerializeField]
    private GameObject canvasFrame;

    [SerializeField]
    private ParameterCheck parameterCheck;


    /// <summary>
    /// When true, a centred node stays shifted aside and does not set manager.SelectStageID.
    /// </summary>
    private bool isLock = false;

    StageSelectManager manager;

    private PointerEventData eventData;

    [Header("---自動で入るため、入っているか確認のための表示---")]
    /// <summary>ステージのタイプ </summary>
    [SerializeField] int stageType;
    /// <summary>ステージのID </summary>
    [SerializeField] int stageID;
    /// <summary>エネミー番号 </summary>
    [SerializeField] int enemyNumber;
    /// <summary>ステージナンバー </summary>
    [SerializeField] int stageTypeNumber;
    /// <summary>初期点数 </summary>
    [SerializeField] int scoreCount;
    /// <summary>セット数 </summary>
    [SerializeField] int setCount;
    /// <summary>トレーニングレベル </summary>
    [SerializeField] int trainingLevel;
    /// <summary>トレーニング時間 </summary>
    [SerializeField] int trainingTime;

    /// <summary>スクロール画面状態</summary>
    private bool inScreen = true;

    void Start() {

    }

    public void NodeUpdate() {

        if(eventData == null) {
            return;
        }
        

        // The event data only holds the frame's position, which is then converted into this node's
        // local space.
        eventData.position = canvasFrame.transform.position;

        //オブジェクトへのスクロール量の計算
        Vector3 diffPoint = transform.InverseTransformPoint(eventData.position);

        //仮枠から外にいるか判別
        if(Mathf.Abs(diffPoint.y) > 350f) {
            //スクロール画面外に出たとき
            if (inScreen || nodeActiveParent.activeSelf) {
                // Hiding also runs when inScreen is already false but the display was
                // re-activated, for example by SkipScrollAction. Clearing inScreen stops the hide
                // from repeating on every call.
                nodeActiveParent.SetActive(false);
                inScreen = false;
            }
        } else if(!inScreen) {
            //スクロール画面内に入ったとき
            nodeActiveParent.SetActive(true);
            inScreen = true;
        }

        // Nodes outside the screen stop here, so they never change the selection.
        if(!inScreen) {
            return;
        }

        // Within 72.5 units the node counts as centred. An unlocked node moves its display to x 0,
        // records its stage ID and shows the enemy's racket, country and parameters. A locked node
        // stays at x 50 and shows the same details without recording its ID. For example, a
        // distance of 60 selects the node, and 100 only resets it to x 50.
        if(Mathf.Abs(diffPoint.y) < 72.5f && !isLock) {

            nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            manager.SelectStageID = stageID;
            manager.SelectNodeChenge(EnemyAI.aiPara[enemyNumber].racketNumber, EnemyAI.aiPara[enemyNumber].country, isLock);
            ParaCheck(isLock);
        } else if(Mathf.Abs(diffPoint.y) < 72.5f && isLock) {

            nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(50, 0, 0);
            manager.SelectNodeChenge(EnemyAI.aiPara[enemyNumber].racketNumber, EnemyAI.aiPara[enemyNumber].country, isLock);
            ParaCheck(isLock);
        } else if(Mathf.Abs(diffPoint.y) >= 72.5) {

            nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(50, 0, 0);
        }
    }

    public void SelectNodeSet(StageSelectManager manager, int stageID ,int stageType,int stageTypeNumber, int enemyNumber, int score,int set, int trainingLevel, int trainingTime, bool isLock = false) {

        // Until this runs, eventData is null and NodeUpdate returns immediately.
        eventData = new PointerEventData(EventSystem.current);
        nodeActiveParent.GetComponent<RectTransform>().localPosition = new Vector3(50, 0, 0);

        int number = 0;

        this.manager = manager;

        this.stageID = stageID;
        // number is the 1-based stage number used for the label, the clear record and the
        // racket-unlock lookup; stage ID 0 is shown as Stage 1.
        number = stageID + 1;
        this.stageType = stageType;
        this.stageTypeNumber = stageTypeNumber;

        StageSelectState setUI = nextUI;

        this.isLock = isLock;
        // A lock takes precedence over a clear record (StageClearLoad returning 1). Otherwise
        // nextUI remains the panel that is used.
        if(isLock) { 
            setUI.gameObject.SetActive(false);
            setUI = lockUI;
            setUI.gameObject.SetActive(true);
        }else if(SaveData.StageClearLoad(number) == 1) { 
            setUI.gameObject.SetActive(false);
            setUI = clearUI;
            setUI.gameObject.SetActive(true);
        }

        this.enemyNumber = enemyNumber;

        // Training stages (type 2) always use enemy 0, both for this node and for the country
        // lookup below.
        if(stageType == 2) {
            enemyNumber = 0;
            this.enemyNumber = 0;
        }

        if(stageType == 2) {
            // Training stages take their picture from trainingImages and the others from
            // tableImages, both indexed by stageTypeNumber.
            setUI.TableImageSet(number, manager.trainingImages[stageTypeNumber], (int)EnemyAI.aiPara[enemyNumber].country);
        } else {
            setUI.TableImageSet(number, manager.tableImages[stageTypeNumber], (int)EnemyAI.aiPara[enemyNumber].country);
        }

        scoreCount = score;
        setCount = set;
        this.trainingLevel = trainingLevel;
        this.trainingTime = trainingTime;

        bool racketOpen = false;
        // The image shows only if this stage number is in the unlock table at index i and the
        // manager's RacketOpenCount is at most i. For example, a stage at index 2 shows it with
        // RacketOpenCount 2 but not with 3. The first match ends the scan.
        for(int i = 0; i < RacketData.UnLockNumberStage.Length; i++) {
            if(number == RacketData.UnLockNumberStage[i]) {
                if (manager.RacketOpenCount <= i) {
                    racketOpen = true;
                }
                break;
            }
        }

        racketOpenImage.SetActive(racketOpen);
    }


    public void BattleStartButton() {
        // The stage is stored 1-based, matching the number shown on the node.
        StageMst.StageNumCheck = stageID + 1;
        GameControllerBase.StageGame = true;

        if(stageType == 2) {
            StageMst.TrainingStageCheck = true;
            // For training stages, stageTypeNumber is cast to the training menu, and the stored
            // time, level and score become the training's MaxTime, trainingLevel and ClearCount.
            TrainingSelectManager.menu = (TrainingGameController.TrainingMenu)stageTypeNumber;
            TrainingGameController.MaxTime = trainingTime;
            TrainingGameController.trainingLevel = trainingLevel;
            TrainingGameController.ClearCount = scoreCount;
            SceneChange.FadeCanvasGroup(SceneName.Training.ToString());
        } else {
            StageMst.TrainingStageCheck = false;

            // Type 1 is a gimmick match that uses stageTypeNumber as the gimmick; any other
            // non-training type is a plain match.
            if(stageType == 1) {
                PlayGameController.GimmickGame = true;
                PlayGameController.GimmickNumber = stageTypeNumber;
            } else {
                PlayGameController.GimmickGame = false;
            }

            // aiNumberSet is set together with the enemy number; TitleManager.BattleSetReset
            // clears it again.
            EnemyRacket.setNumber = enemyNumber;
            EnemyRacket.aiNumberSet = true;

            PlayGameController.WinSetPoint = scoreCount;
            PlayGameController.SetCount = setCount;
            SceneChange.FadeCanvasGroup(SceneName.Game.ToString());


            Debug.Log((stageID+1) + " : " + enemyNumber + " : "  + stageType + " : " + stageTypeNumber);
        }
    }

    public void ParaCheck(bool isLock = false) {
        // Uses the stored enemy number, which is 0 for training stages.
        parameterCheck.ParameterCheckButton(enemyNumber, false, isLock);
    }

    /// <summary>
    /// 一番に設定された時の処理
    /// </summary>
    public void SkipScrollAction() {
        // Only the display is activated; inScreen and the position are left for NodeUpdate to
        // settle.
        nodeActiveParent.SetActive(true);
    }
}
