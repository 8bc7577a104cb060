/*
 * Runs the CPU battle level-select screen. It clones one template node into 25 buttons and pages
 * them by tab, so tab t shows levels 25t+1 to 25t+25, and it tracks the chosen enemy. Difficulty
 * and match-length choices are kept in static fields and mirrored to SaveData. Starting a battle
 * copies the enemy and the chosen points/sets preset into static fields on other classes, then
 * fades to the game scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour
{
    [SerializeField]
    LevelSelectNode enemySelectOriginal = null;

    int enemyNumber = 0;

    [SerializeField]
    GameObject[] tagsWhiteFilter = null;

    int selectNodeNumber = 0;

    [SerializeField]
    Dropdown difficultySetDropdown = null;

    [SerializeField]
    Dropdown firstServerSetDropdown = null;

    int firstServerNumber = 0;

    /// <summary>
    /// Static, so the value is still readable through GetDifficulty after a scene change.
    /// </summary>
    static int Difficulty = 0;

    [SerializeField]
    Dropdown pointsSetDropdown = null;

    static int PointsSetNumber = 0;

    [SerializeField]
    GameObject DebugUIs = null;

    //勝つためのポイントと1セット
    int[][] stagePointNumber = new int[][]
    {
        /* ポイント  セット*/
        new int[] { 3 ,1 },
        new int[] { 5 ,1 },
        new int[] { 8 ,1 },
        new int[] { 11 ,1 },
        new int[] { 3 ,3 },
        new int[] { 5 ,3 },
        new int[] { 8 ,3 },
        new int[] { 11 ,3 },

    };

    List<LevelSelectNode> enemySelectNodes = new List<LevelSelectNode>();

    public int GetEnemyNumber
    {
        get
        {
            return enemyNumber;
        }
    }

    public int SetNodeNumber
    {
        set
        {
            selectNodeNumber = value;
        }
    }

    public static int GetDifficulty
    {
        get
        {
            return Difficulty;
        }
    }

    public static int GetPointsSetNumber
    {
        get
        {
            return PointsSetNumber;
        }
    }


    // Use this for initialization
    void Start()
    {
        if (!GameControllerBase.IsDebug)
        {
            DebugUIs.SetActive(false);
        }

        Initialize();
      


    }

    // Update is called once per frame
    void Update()
    {

    }

    void Initialize()
    {

      

        Difficulty = SaveData.CPUBattleSelectDifficulty;
        PointsSetNumber = SaveData.CPUBattleSelectPoins;

        

        // The template is hidden so that only the clones appear. Each clone is parented beside it,
        // under the same layout parent.
        enemySelectOriginal.gameObject.SetActive(false);

        //25人分のボタン生成
        for (int i = 0; i < 25; i++)
        {
            LevelSelectNode ob = Instantiate(enemySelectOriginal);
            enemySelectNodes.Add(ob);
            ob.transform.SetParent(enemySelectOriginal.transform.parent);
        }

        //読み込み
        int loadEnemyNumber = SaveData.LastCPUBattleEnemy;
        enemyNumber = loadEnemyNumber;
        // A saved enemy number n selects node n % 25 on tab n / 25. For example, 57 gives node 7
        // on tab 2, which is labelled level 58.
        selectNodeNumber = loadEnemyNumber % 25;

        // Labels and highlights the clones while they are still inactive; they are switched on
        // just after.
        EnemySelectButtonChenge(loadEnemyNumber / 25);

        //25人分のボタンを動くようにする
        for (int i = 0; i < enemySelectNodes.Count; i++)
        {
            enemySelectNodes[i].gameObject.SetActive(true);
        }


        difficultySetDropdown.value = Difficulty;
        // The saved index must be a valid option index here, or reading options throws.
        difficultySetDropdown.captionText.text = difficultySetDropdown.options[Difficulty].text;

        // Appends one option per preset row, so the option index matches the row index. Column 0
        // is the points needed to win and column 1 is the set count, so row 5 reads as 5 points, 3
        // sets.
        for (int i = 0; i < stagePointNumber.Length; i++)
        {
            pointsSetDropdown.options.Add(new Dropdown.OptionData()
            {
                text = stagePointNumber[i][0] + " " + Localization.GetText("156") + " " + stagePointNumber[i][1] + " " + Localization.GetText("119") // "ポイント","セット"
            });
        }
        pointsSetDropdown.value = PointsSetNumber;
        pointsSetDropdown.captionText.text = pointsSetDropdown.options[PointsSetNumber].text;
    }

    /// <summary>
    /// 親パネルタグが押されたときに使う
    /// </summary>
    /// <param name="tagNumber"></param>
    public void EnemySelectButtonChenge(int tagNumber)
    {
        for (int i = 0; i < tagsWhiteFilter.Length; i++)
        {
            if (tagNumber == i)
            {
                tagsWhiteFilter[i].SetActive(false);
            }
            else
            {
                tagsWhiteFilter[i].SetActive(true);
            }
        }
        for (int i = 0; i < enemySelectNodes.Count; i++)
        {
            // Node i on tab t gets level t*25+i+1 with 25 nodes, so node 0 on tab 1 is level 26.
            enemySelectNodes[i].LevelButtonSet(this, i, tagNumber * enemySelectNodes.Count + (i + 1));
        }



    }

    /// <summary>
    /// ボタンが押されたときに使う
    /// </summary>
    /// <param name="nodeNumber"></param>
    public void EnemySet(int nodeNumber)
    {
        // The enemy number is the node's BattleLevel, one less than its label. The previously
        // selected node is then dimmed. The calling node highlights itself and updates
        // selectNodeNumber afterwards, so clicking the selected node again leaves it highlighted.
        enemyNumber = enemySelectNodes[nodeNumber].BattleLevel;
        enemySelectNodes[selectNodeNumber].SelectOffChenge();
    }

    public void FirstServerSet(Dropdown dropdown)
    {
        firstServerNumber = dropdown.value;
    }

    public void DifficultySelectSet(Dropdown dropdown)
    {
        Difficulty = dropdown.value;
        // Written through to SaveData at once, so the next Initialize restores it.
        SaveData.CPUBattleSelectDifficulty = Difficulty;
    }

    public void PointsSet(Dropdown dropdown)
    {
        PointsSetNumber = dropdown.value;
        SaveData.CPUBattleSelectPoins = PointsSetNumber;
       

    }

    /// <summary>
    /// 試合開始 全ての値リセット
    /// </summary>
    public void BattleStart()
    {
        // The choices reach the game scene only through these static fields, so they are set
        // before the fade starts.
        EnemyRacket.setNumber = enemyNumber;
        EnemyRacket.aiNumberSet = true;

        GameControllerBase.LevelSelectGame = true;
        // Row PointsSetNumber of the preset table gives the points to win and the set count; index
        // 4 gives 3 points over 3 sets.
        PlayGameController.WinSetPoint = stagePointNumber[PointsSetNumber][0];
        PlayGameController.SetCount = stagePointNumber[PointsSetNumber][1];

        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());

    }

    public void RacketSelectButton()
    {
        RacketSelectManager.BackSceneSet(SceneName.LevelSelect);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }

    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());

    }

    public void ClearReset()
    {

        // Clears the records of levels 1 to 100 and all three medal counters.
        for (int i = 1; i <= 100; i++)
        {
            // Levels are keyed from 1, matching the labels that LevelSelectNode passes to
            // LevelSelectClearLoad.
            SaveData.LevelSelectClearRecord(i, 0);
        }

        for (int i = 0; i < 3; i++)
        {
            SaveData.MedalCountSaveRecord(i, 0);
        }
    }




}
