using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage select screen: one node a stage, a stage locked while it is past the stage after the
/// largest cleared one; the centred stage shows its opponent's racket and country.
/// </summary>
public class StageSelectManager : MonoBehaviour
{
    private static StageMst[] stageMstList;   // ステージ表

    /// <summary>
    /// The stage table, Resources/StageMst, read on first use: one row a stage.
    /// </summary>
    public static StageMst[] stageMsts
    {
        get
        {
            if (stageMstList == null)
            {
                var list = new List<StageMst>();
                foreach (string row in Resources.Load<TextAsset>("StageMst").text.Replace("\r", "").Split('\n'))
                {
                    string[] cells = row.Split('\t');
                    int stageID;
                    if (!int.TryParse(cells[0], out stageID))
                    {
                        continue;
                    }
                    list.Add(new StageMst
                    {
                        stageID = stageID,
                        stageType = (StageMst.StageType)int.Parse(cells[1]),
                        stageNumber = int.Parse(cells[2]),
                        enemyNumber = int.Parse(cells[3]),
                        score = int.Parse(cells[4]),
                        set = int.Parse(cells[5]),
                        trainingLevel = int.Parse(cells[6]),
                        trainingTime = float.Parse(cells[7]),
                    });
                }
                stageMstList = list.ToArray();
            }
            return stageMstList;
        }
    }

    public Sprite[] tableImages;
    public Sprite[] trainingImages;

    [SerializeField] private StageSelectNode nodeOriginal;    // ステージノードの元
    [SerializeField] private Scrollbar scrollbar;             // スクロールバー
    [SerializeField] private GameObject racketModelCheck;     // ラケットモデルの表示位置
    [SerializeField] private GlobeMotion globe;               // 地球儀
    [SerializeField] private GameObject lifeShopDialog;       // ライフショップ

    private List<StageSelectNode> nodes = new List<StageSelectNode>();
    private int modelNumber = -1;
    private bool modelLock;

    public int SelectStageID { get; set; }
    public int RacketOpenCount { get; private set; }

    void Start()
    {
        // 順番に開放されたラケットの数
        for (int i = 0; i < RacketData.racketModlData.Length; i++)
        {
            if (RacketData.racketModlData[i].getType == 0)
            {
                if (SaveData.RacketOpenLoad(RacketData.racketModlData[i].racketID) != 1)
                {
                    break;
                }
                RacketOpenCount++;
            }
        }

        nodeOriginal.gameObject.SetActive(false);
        for (int i = 0; i < stageMsts.Length; i++)
        {
            StageMst stage = stageMsts[i];
            StageSelectNode node = Instantiate(nodeOriginal);
            node.transform.SetParent(nodeOriginal.transform.parent);
            node.transform.localScale = new Vector3(1, 1, 1);
            node.SelectNodeSet(this, i, (int)stage.stageType, stage.stageNumber, stage.enemyNumber, stage.score, stage.set,
                stage.trainingLevel, (int)stage.trainingTime, stage.stageID > SaveData.MaxClearStage + 1);
            node.gameObject.SetActive(true);
            nodes.Add(node);
        }

        // 次に遊ぶステージから始める
        int next = Mathf.Min(SaveData.MaxClearStage, nodes.Count - 1);
        nodes[next].SkipScrollAction();
        StartCoroutine(ScrollbarSet(next));
    }

    /// <summary>
    /// Waits a frame for the layout, then scrolls the node given into the frame.
    /// </summary>
    IEnumerator ScrollbarSet(int number)
    {
        yield return null;
        scrollbar.value = 1f - (float)number / (nodes.Count - 1);
    }

    void Update()
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            nodes[i].NodeUpdate();
        }
    }

    /// <summary>
    /// Shows the centred stage's opponent: its racket, black while locked, and the globe turned to
    /// its country. A request that repeats the last one does nothing.
    /// </summary>
    public void SelectNodeChenge(int racketNumber, AIParameter.Country country, bool isLock)
    {
        globe.CountryCheck(country);
        if (racketNumber == modelNumber && isLock == modelLock)
        {
            return;
        }
        modelNumber = racketNumber;
        modelLock = isLock;
        RacketModelManager.Instance.RacketModelSet(racketNumber, racketModelCheck, isLock);
    }

    /// <summary>
    /// Starts the chosen stage for a life; with none, the life shop opens.
    /// </summary>
    public void StartButton()
    {
        if (!LifeManager.UseLife(1))
        {
            lifeShopDialog.SetActive(true);
            return;
        }
        nodes[SelectStageID].BattleStartButton();
    }

    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    public void RacketSelectButton()
    {
        RacketSelectManager.BackSceneSet(SceneName.StageSelect);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }
}
