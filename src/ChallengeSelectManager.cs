/*
 * Runs the challenge selection screen. Start clones a hidden template node for each GimmickType
 * value (seven, numbered 1–7) and gives each node a sprite from gimmickImages in order, so that
 * array needs at least seven entries. selectNumber (1-based gimmick) and gimmickLevel (0-based
 * toggle index) index the ChallengeCost and EnemyNumber tables. PlayCheck shows the cost and greys
 * the start button when points are short. It runs at Start, on a level change and whenever the
 * point count rises. GimmickSelect spends the points, passes the choice through static fields on
 * PlayGameController and EnemyRacket, and loads the Game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeSelectManager : MonoBehaviour
{
    public enum GimmickType
    {
        Hole = 1,
        Slide = 2,
        ForeHole = 3,
        Slope = 4,
        Hit = 5,
        Move = 6,
        FallOut = 7,
    }

    //行はギミック　列はレベル1～5
    public static int[][] EnemyNumber = new int[][]
    {
        new int[] {0 , 36, 50 ,60 ,94 },
        new int[] {1 , 36, 50 ,67 ,95 },
        new int[] {1 , 17, 45 ,66 ,94 },
        new int[] {1 , 39, 52 ,73 ,99 },
        new int[] {0 , 31, 50 ,66 ,98 },
        new int[] {1 , 22, 36 ,57 ,92 },
        new int[] {1 , 29, 43 ,64 ,99 },
    };

    //行はギミック　列はレベル1～5
    public static int[][] ChallengeCost = new int[][]
    {
        new int[] {10 , 20, 30 , 40 , 50 },
        new int[] {10 , 20, 30 , 40 , 50 },
        new int[] {10 , 20, 30 , 40 , 50 },
        new int[] {10 , 20, 30 , 40 , 50 },
        new int[] {10 , 20, 30 , 40 , 50 },
        new int[] {10 , 20, 30 , 40 , 50 },
        new int[] {10 , 20, 30 , 40 , 50 },
    };

    /// <summary>
    /// 0-based toggle index into the level columns; it starts at 0, the first level.
    /// </summary>
    private int gimmickLevel = 0;
    private int nowPoint = 0;
    private int cost;

    private int selectNumber = 1;

    /// <summary>
    /// Setting this does not refresh the cost display; PlayCheck has to run for that.
    /// </summary>
    public int SelectNumber
    {
        get { return selectNumber; }
        set { selectNumber = value; }
    }

    [SerializeField]
    private Sprite[] gimmickImages;

    [SerializeField]
    private ChallengeSelectNode nodeOriginal;

    [SerializeField]
    private Scrollbar scrollBar;

    [SerializeField]
    private Toggle[] levelToggles;    

    [SerializeField]
    private Text usePointText;

    [SerializeField]
    private Image startButtonImage;

    [SerializeField]
    private GameObject notPointEnough;

    [SerializeField]
    private GameObject coinNotEnoughDialog;

    void Start()
    {
        int gimmickTypeCount = System.Enum.GetValues(typeof(GimmickType)).Length;
        
        nodeOriginal.gameObject.SetActive(false);
        for(int i = 0; i < gimmickTypeCount; i++)
        {
            
            var node = Instantiate(nodeOriginal);
            // SetParent keeps world scale by default, so the local scale is reset to 1 afterwards.
            node.transform.SetParent(nodeOriginal.transform.parent);
            node.manager = this;
            node.NodeSet(i + 1);
            node.transform.localScale = new Vector3(1,1,1);
            node.GimmickImage.sprite = gimmickImages[i];
            node.gameObject.SetActive(true);
        }
        StartCoroutine(ScrollSet());

        nowPoint = SaveData.PointCount;
        PlayCheck();
    }

    IEnumerator ScrollSet()
    {
        // The scroll value is set one frame later, after the nodes added in Start are in the view;
        // 1 is the top of a default vertical scrollbar.
        yield return null;
        scrollBar.value = 1;
    }

    void Update()
    {
        // Only a rise refreshes the display; a drop is picked up at the next level change.
        if(SaveData.PointCount > nowPoint)
        {
            PlayCheck();
            nowPoint = SaveData.PointCount;
        }
    }

    public void GimmickLevelChange(int level)
    {
        // Toggles fire on both on and off, so only the toggle that turned on changes the level.
        if(levelToggles[level].isOn)
        {
            gimmickLevel = level;
            Debug.Log(gimmickLevel + "レベルに変更");
            PlayCheck();
        }
    }

    private void PlayCheck()
    {
        // The gimmick number is 1-based, hence the -1: gimmick 3 at level index 2 reads
        // ChallengeCost[2][2] = 30.
        usePointText.text = ChallengeCost[selectNumber-1][gimmickLevel].ToString();

        cost = ChallengeCost[selectNumber - 1][gimmickLevel];
        if(SaveData.PointCount < ChallengeCost[selectNumber-1][gimmickLevel])
        {
            startButtonImage.color = new Color(0.7f,0.7f,0.7f,1);
            notPointEnough.SetActive(true);
        }
        else
        {
            startButtonImage.color = Color.white;
            notPointEnough.SetActive(false);
        }
    }

    public void GimmickSelect()
    {
        // In debug a challenge starts even when points are short.
        if(SaveData.PointCount < cost && !GameControllerBase.IsDebug)
        {
            coinNotEnoughDialog.SetActive(true);
            return;
        }

        SaveData.PointCount -= cost;
        // Keeps the balance at 0 or more: 20 points against a cost of 30 in debug leaves 0.
        if(SaveData.PointCount < 0)
        {
            SaveData.PointCount = 0;
        }

        PlayGameController.GimmickGame = true;
        PlayGameController.GimmickNumber = SelectNumber;
        PlayGameController.GimmickLevel = gimmickLevel;
        // The enemy setting comes from the same gimmick row and level column as the cost.
        EnemyRacket.setNumber = EnemyNumber[SelectNumber-1][gimmickLevel];
        EnemyRacket.aiNumberSet = true;
        SaveData.ChallengePlayCount++;
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
    }

    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    public void RacketSelect()
    {
        RacketSelectManager.BackSceneSet(SceneName.ChallengeSelect);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }
}
