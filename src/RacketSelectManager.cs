/*
 * Drives the racket selection screen. Start clones a hidden template node for each racketModlData
 * entry. Unlocked rackets are shown in full color with their lock removed. Locked rackets show
 * their unlock requirements and are tinted dark. A one-frame-delayed coroutine then scrolls to the
 * saved racket, and the 3D preview is built. Tapping a node calls RacketSelect, which fills the
 * name and the four stat meters, or NotRacketSelect for an unknown racket. Select and SelectAction
 * save the choice and copy it into RacketData's shared static fields. Update animates scrolling
 * toward a target value set by TouchScrollSet. TitleButton returns to the scene recorded in the
 * static BackScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RacketSelectManager : MonoBehaviour {

    private RacketData purchaseRacketData;  // 購入するラケット
    private int racketNumber;   // ラケットナンバー
    [SerializeField] private RacketSelectParameter racketNodeOriginal;   // ラケットセレクトオリジナル
    [SerializeField] private Scrollbar scrollbar;   // スクロールバー
    [SerializeField] private List<RacketSelectParameter> nodeClones; // ラケットノードリスト
    [SerializeField] private GameObject racketModelCheck; // ラケットモデルチェック
    /// <summary>
    /// Incremented once for each unlocked racket during Start, and later used as the offset that
    /// RacketSelectSet adds for purchased rackets.
    /// </summary>
    private int rankingNodeCount;   // ランキングのノードカウント(ランキングノードを特定するため)
    /// <summary>
    /// Starts at -1 so the first ModelCheck call never matches a valid index and always builds the
    /// preview.
    /// </summary>
    private int racketSelectNumber = -1; // ラケットセレクトナンバー
    public int selectNodeNumber;    // 選択しているノード
    /// <summary>
    /// Not referenced by this class's methods.
    /// </summary>
    private bool selectTollRacket;  // 選択しているラケットがトールラケットかどうか

    [SerializeField] private Text nameText_Blue;    // （表示）ラケット名
    [SerializeField] private Text nameText_White;    // （表示）ラケット名
    [SerializeField] private Image powerMeter; // （表示）威力メーター
    [SerializeField] private Image spinMeter;    // （表示）回転力メーター
    [SerializeField] private Image staminaMeter;   // （表示）持久力メーター
    [SerializeField] private Image controlMeter;   // （表示）操作性メーター
    [SerializeField] private GameObject[] locks; // （表示）ロックマーク
    /// <summary>
    /// Set by NotRacketSelect and cleared by RacketSelect; Select() uses it to open the dialog
    /// instead of saving a choice.
    /// </summary>
    private bool nonRacketSet;  // ？？？のラケットが選択されているかどうか
    [SerializeField] private GameObject nonRacketSelectDialog;  // ？？？のラケットを押した時の表示ダイアログ
    private bool touchScroll;   // スクロールしているかどうか
    private float scrollTime;   // スクロールした時間
    private float scrollStartvalue; // スクロールバーの開始位置
    private float scrollEndvalue;   // スクロールバーの終了位置
    [SerializeField] private float scrollSpeed = 1; // スクロールスピード

    public int RacketNumber
    {
        set
        {
            racketNumber = value;
        }
    }

    /// <summary>
    /// スクロールしているかどうか
    /// </summary>
    public bool TouchScroll
    {
        get
        {
            return touchScroll;
        }
    }

    /// <summary>
    /// 開始時処理
    /// </summary>
    void Start()
    {
        racketNumber = SaveData.PlayerSelectRacket;
        racketNodeOriginal.gameObject.SetActive(false);

        for (int i = 0; i < RacketData.racketModlData.Length; i++)
        {
            RacketSelectParameter nodeClone;
            nodeClone = Instantiate(racketNodeOriginal);
            // SetParent keeps world scale by default, so the clone's scale is forced back to 1
            // afterwards to match the layout.
            nodeClone.transform.SetParent(racketNodeOriginal.transform.parent);
            nodeClone.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            RacketModelManager.Instance.RacketImageSet(i, nodeClone.racketImage);
            nodeClone.SetManager = this;
            nodeClones.Add(nodeClone);
            // nodeNumber and number, set further down, both hold the table index i.
            nodeClone.nodeNumber = i;

            // 解放済みのラケットかどうか
            int racketOpen = SaveData.RacketOpenLoad(RacketData.racketModlData[i].racketID);
            bool hard = false;

            // Only the stored value 1 counts as unlocked; any other value leaves the node locked.
            if (racketOpen == 1)
            {
                hard = true;
            }

            if (hard)
            {
                // ラケット設定
                RacketSelectSet(i);
                // Counts the unlocked rackets, so it ends equal to the number of unlocked nodes.
                rankingNodeCount++;
                
                // カラーフル修正
                nodeClone.racketImage.GetComponent<Image>().color = Color.white;

            }
            else
            {
                // The world-rank requirement is the AI parameter count minus (UnLockNumber - 1).
                // For example, with 100 entries and UnLockNumber 10, the node shows 91.
                int rankNum = EnemyAI.aiPara.Count - (RacketData.UnLockNumber[i] - 1);

                if(Language.NowLanguage == Language.LANGUAGE.Japanese)
                {
                    nodeClone.worldOpenRankText.text = rankNum.ToString();
                    nodeClone.stageOpenRackText.text = RacketData.UnLockNumberStage[i].ToString();
                }
                else
                {
                    nodeClone.worldOpenRankText.text = rankNum.ToString();
                    nodeClone.stageOpenRackText.text = RacketData.UnLockNumberStage[i].ToString();
                }


                // setOn false marks the node as not selectable for use; RacketSelectSet turns it
                // on for unlocked rackets.
                nodeClone.setOn = false;

                // カラー修正
                nodeClone.racketImage.GetComponent<Image>().color = new Color(0.1f, 0.1f, 0.1f, 1);
            }

            nodeClone.number = i;
            nodeClone.gameObject.SetActive(true);
        }

        // Started as a coroutine so the scroll position is applied one frame later, not during
        // Start.
        StartCoroutine(ScrollSet(SaveData.PlayerSelectRacket));

        // Shows the saved racket in the 3D preview; ModelCheck does nothing if the preview object
        // is inactive.
        ModelCheck(racketNumber);
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        // ノードの更新処理
        for (int i = 0; i < nodeClones.Count; i++)
        {
            nodeClones[i].NodeUpdate();
        }

        if (touchScroll)
        {
            // scrollTime rises at scrollSpeed per second, so with the default speed of 1 the
            // scroll finishes in about one second. It then stops and resets for the next
            // TouchScrollSet.
            scrollTime += Time.deltaTime * scrollSpeed;
            scrollbar.value = Mathf.Lerp(scrollStartvalue, scrollEndvalue, scrollTime);

            if (scrollTime >= 1)
            {
                touchScroll = false;
                scrollTime = 0;
            }
        }
    }

    /// <summary>
    /// ラケットの最初の位置で調整する(レイアウト変更後に正常に動かない)
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public IEnumerator ScrollSet(int number)
    {
        // Waits one frame so the value is set after the newly activated nodes have been laid out.
        yield return null;
        // Maps index 0 to value 1 and the last index to 0. With 10 rackets, number 3 gives (10 - 1
        // - 3) / 9 ≈ 0.667.
        scrollbar.value = (float)(RacketData.racketModlData.Length - 1 - number) / (RacketData.racketModlData.Length - 1);
        // Marks the saved racket's node as selected; an index outside nodeClones throws here.
        nodeClones[number].selectOn.SetActive(true);
    }

    /// <summary>
    /// タッチ時のスクロール設定
    /// </summary>
    /// <param name="number"></param>
    public void TouchScrollSet(int number)
    {
        touchScroll = true;
        scrollTime = 0;
        scrollStartvalue = scrollbar.value;
        // Uses the same mapping as ScrollSet, starting from the bar's current value so the Update
        // lerp does not jump.
        scrollEndvalue = (float)(RacketData.racketModlData.Length - 1 - number) / (RacketData.racketModlData.Length - 1);
    }

    /// <summary>
    /// ラケットセット
    /// </summary>
    /// <param name="number"></param>
    /// <param name="purchase"></param>
    public void RacketSelectSet(int number, bool purchase = false)
    {
        var list = nodeClones;

        if (purchase)
        {
            // With purchase set, number is shifted by rankingNodeCount, so the caller passes a
            // position counted after the unlocked nodes rather than a table index.
            number += rankingNodeCount;
        }

        list[number].lockImage.SetActive(false);
        list[number].setOn = true;
    }

    /// <summary>
    /// ラケット選択
    /// </summary>
    /// <param name="number"></param>
    public void RacketSelect(int number, int nodeNumber)
    {        
        nonRacketSet = false;

        if (racketNumber != number)
        {
            // Only racketNumber is stored. SaveData and the shared static fields are not changed
            // until SelectAction runs.
            racketNumber = number;
        }

        RacketModelData racketData = RacketData.racketModlData[number];

        string name = racketData.name;
        
        if (Language.NowLanguage != Language.LANGUAGE.Japanese)
        {
            name = racketData.nameEng;
        }

        // The meters always show the model table's values, not the saved RacketData lists.
        TextWrite(name, racketData.power, racketData.spin, racketData.stamina, racketData.control) ;
    }

    /// <summary>
    /// ？？？のラケットを選んだ時
    /// </summary>
    public void NotRacketSelect()
    {
        nonRacketSet = true;
        // All four stats are 0, so every meter is empty, and nonSelect shows the lock marks.
        TextWrite("???????", 0, 0, 0, 0, true);
    }

    /// <summary>
    /// テキストを記入
    /// </summary>
    /// <param name="name"></param>
    /// <param name="power"></param>
    /// <param name="spin"></param>
    /// <param name="stamina"></param>
    /// <param name="control"></param>
    public void TextWrite(string name, float power, float spin, float stamina, float control, bool nonSelect = false)
    {
        nameText_Blue.text = name;
        nameText_White.text = name;

        float powerMaxRank = RacketData.PowerMaxRank;
        float staminaMaxRank = RacketData.StaminaMaxRank;

        // fillAmount is the stat divided by its maximum. For ClassicalPen: power 11.57 / 60 ≈
        // 0.19, spin 7.7 / 60 ≈ 0.13, stamina 6.75 / 20 ≈ 0.34, and control 7.6 / 20 = 0.38.
        powerMeter.fillAmount = (power / powerMaxRank);
        spinMeter.fillAmount = (spin / powerMaxRank);
        staminaMeter.fillAmount = (stamina / staminaMaxRank);
        controlMeter.fillAmount = (control / staminaMaxRank);

        for (int i = 0; i < locks.Length; i++)
        {
            locks[i].SetActive(nonSelect);
        }
    }

    /// <summary>
    /// ボタンが押された時の処理
    /// </summary>
    public void Select()
    {
        if (nonRacketSet)
        {
            nonRacketSelectDialog.SetActive(true);
            return;
        }

        // selectNodeNumber chooses only which node is highlighted; the saved racket still comes
        // from racketNumber.
        SelectAction(selectNodeNumber);
    }

    /// <summary>
    /// ボタンが押された時の処理
    /// </summary>
    public void Select(bool nonSelect)
    {
        if (nonSelect)
        {
            nonRacketSelectDialog.SetActive(true);
            return;
        }

        // Here racketNumber serves as both the saved racket and the highlighted node index.
        SelectAction(racketNumber);
    }

    /// <summary>
    /// 選択処理
    /// </summary>
    /// <param name="number"></param>
    public void SelectAction(int number)
    {
        // Saves racketNumber, not the number argument, so RacketSelect must have set racketNumber
        // beforehand. The parameter decides only the highlight.
        SaveData.PlayerSelectRacket = racketNumber;
        SaveData.UseRacket = RacketData.racketModlData[racketNumber].racketID;

        RacketData.id = RacketData.racketModlData[racketNumber].racketID;
        RacketData.name = RacketData.racketModlData[racketNumber].name;
        RacketData.nameEng = RacketData.racketModlData[racketNumber].nameEng;
        RacketData.powerRank = RacketData.racketModlData[racketNumber].power;
        RacketData.spinRank = RacketData.racketModlData[racketNumber].spin;
        RacketData.staminaRank = RacketData.racketModlData[racketNumber].stamina;
        RacketData.controlRank = RacketData.racketModlData[racketNumber].control;

        for (int i = 0; i < nodeClones.Count; i++)
        {
            nodeClones[i].selectOn.SetActive(false);
        }

        // All highlights are cleared first so that exactly one node shows as selected.
        nodeClones[number].selectOn.SetActive(true);
    }

    // タイトル遷移時にどこから遷移してきたか、どこに戻っていくか
    private static string BackScene = null;

    /// <summary>
    /// バックシーンセット
    /// </summary>
    /// <param name="sceneName"></param>
    public static void BackSceneSet(SceneName sceneName)
    {
        // Static, so the value survives scene changes until it is set again.
        BackScene = sceneName.ToString();
    }

    /// <summary>
    /// タイトルボタンが押た時の処理
    /// </summary>
    public void TitleButton()
    {
        // Without a recorded scene, the screen returns to the title scene.
        if (BackScene == null)
        {
            SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
        }
        else
        {
            SceneChange.FadeCanvasGroup(BackScene);
        }
    }

	/// <summary>
	/// 使用ラケットの表示
	/// </summary>
	/// <param name="number"></param>
	/// <param name="have"></param>
	public void ModelCheck(int number, bool have = true)
    {
        // With the preview object hidden, the model is not rebuilt and racketSelectNumber is left
        // unchanged.
        if (!racketModelCheck.activeSelf)
        {
            return;
        }

        // Repeated requests for the same racket are skipped, so the model is not destroyed and
        // recreated every time.
        if (racketSelectNumber == number)
        {
            return;
        }

        racketSelectNumber = number;
        // have false passes isLock true, which turns the preview model's child renderers black.
        RacketModelManager.Instance.RacketModelSet(racketSelectNumber, racketModelCheck, !have);
    }
}
