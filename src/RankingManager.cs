/*
 * Builds and runs the ranking screen. Start clears the gimmick and stage flags, shows a
 * first-visit tutorial and converts racket unlock values into ranking row numbers. RankingSet then
 * creates one Ranking row per AI plus one for the player, and scrolls to the player's place a
 * frame later. Rows call RacketModelChenge while centred; it turns the globe every time but swaps
 * the racket model only when the racket or its lock changes. The static vsNumber carries the last
 * centred opponent into BattleStart, which hands it to EnemyRacket and loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RankingManager : MonoBehaviour
{
    [SerializeField]
    private GameObject rankingTutorialDialog;
    [SerializeField]
    private VerticalLayoutGroup rankingContent;
    [SerializeField]
    private Ranking rankingNodeOriginal;
    [SerializeField]
    private Scrollbar scrollbar;
    [SerializeField]
    private GameObject racketModelCheck;
    [SerializeField]
    private GlobeMotion globe;

    [SerializeField]
    private GameObject userSettingDialog;

    [SerializeField]
    [Space(10)]
    private GameObject debugUI;

    /// <summary>
    /// modelCheckNumber, lockCheck and playerModle remember the model last shown, so repeated calls
    /// from a centred row do nothing.
    /// </summary>
    private int modelCheckNumber;
    private bool lockCheck;
    private bool playerModle;
    private List<int> racketOpenList = new List<int>();

    /// <summary>
    /// Shared with the Ranking rows, which write it each frame while they are centred and open.
    /// </summary>
    public static int vsNumber = 0;

    public List<int> RacketOpenList
    {
        get { return racketOpenList; }
        set { racketOpenList = value; }
    }

    // Use this for initialization
    void Start()
    {
        PlayGameController.GimmickGame = false;
        GameControllerBase.StageGame = false;

        //説明用ダイアログ
        if (SaveData.RankingPlayCount == 0 && SaveData.FirstWorldTour == 0 &&
            rankingTutorialDialog != null)
        {
            rankingTutorialDialog.SetActive(true);
            // FirstWorldTour is set so the tutorial opens only on a first visit with no ranking
            // plays.
            SaveData.FirstWorldTour = 1;
        }

        //ラケット開放情報
        for (int i = 0; i < RacketData.UnLockNumber.Length; i++)
        {
            // Converts each unlock value into a row number counted from the top: with 100 AIs, an
            // unlock value of 1 becomes row 100.
            RacketOpenList.Add(EnemyAI.aiPara.Count + 1 - RacketData.UnLockNumber[i]);
        }


        //ランキング画面に敵情報を入力
        rankingNodeOriginal.gameObject.SetActive(false);
        // Rows are cloned from the template, which is hidden so that only the copies appear.
        RankingSet();

        //使彼尾てDEBUGUIを非表示
        if (!GameControllerBase.IsDebug)
        {
            debugUI.SetActive(false);
        }
    }


    private void RankingSet()
    {
        // The saved ranking number counts from the bottom; this turns it into a 1-based row from
        // the top. With 100 AIs, saved 30 becomes row 71 and saved 0 becomes row 101, the last.
        int playerRankingNumber = EnemyAI.aiPara.Count + 1 - SaveData.PlayerRankingNumber;

        bool isPlayerInsert = false;
        // The loop runs Count + 1 times: one row per AI plus the player's row.
        for (int i = 0; i < EnemyAI.aiPara.Count + 1; i++)
        {
            int rankingNo = i + 1;
            string name = string.Empty;
            // AI indices count down from Count - 1 at the top row. After the player's row each
            // index is raised by one so that no AI is skipped. With 100 AIs and the player at row
            // 71, row 70 shows AI 30, the player row gets 30, and row 72 shows AI 29.
            int aiNumber = EnemyAI.aiPara.Count - (i + 1);
            bool canFight = false;
            bool isPlayer = false;

            //プレイヤーの名前入力判定
            if (rankingNo != playerRankingNumber)
            {
                // Every AI below the player can be fought, and so can the one directly above;
                // every AI further up stays locked.
                if (isPlayerInsert)
                {
                    aiNumber++;
                    canFight = true;
                }
                if (rankingNo == playerRankingNumber - 1) canFight = true;

                //名前設置
                if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                    name = EnemyAI.aiPara[aiNumber].nameJPN;
                else
                    name = EnemyAI.aiPara[aiNumber].nameENG;
            }
            else
            {
                // On the top row the index is not raised, so a player at row 1 gets Count - 1.
                if (i != 0)
                {
                    aiNumber++;
                }
                isPlayerInsert = true;
                name = SaveData.UserName;
                canFight = false;
                isPlayer = true;
            }

            Ranking rankingNode = Instantiate(rankingNodeOriginal);
            // Scale is reset to 1 after the row is reparented into the layout.
            rankingNode.transform.SetParent(rankingContent.transform);
            rankingNode.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // isPlayerInsert has already been updated when it is passed, so it is true for the
            // player row and every row below it.
            rankingNode.RankingInitialize(rankingNo, name, aiNumber, canFight, isPlayer, isPlayerInsert);
            rankingNode.gameObject.SetActive(true);
            rankingNode.manager = this;

        }
        StartCoroutine(ScrollbarSet());
    }

    IEnumerator ScrollbarSet()
    {
        // The scrollbar is set one frame after the rows are created: saved number 0 gives value 0,
        // and a number equal to the AI count gives 1.
        yield return null;
        scrollbar.value = (float)SaveData.PlayerRankingNumber / EnemyAI.aiPara.Count;
    }

    public void RacketModelChenge(int number, bool isPlayer, AIParameter.Country country,bool isLock = false)
    {
        // The globe is turned on every call, before the early return.
        globe.CountryCheck(country,isPlayer);

        // The same racket with the same lock state means there is nothing to change.
        if (modelCheckNumber == number && isLock == lockCheck)
        {
            return;
        }

        bool toGlobe = false;
        if (!isPlayer)
        {
            // The same AI racket with only its lock changed keeps the model and recolours it.
            if(modelCheckNumber == number && !playerModle)
            {
                toGlobe = true;
            }
            else
            {
                modelCheckNumber = number;
                playerModle = false;
            }
        }
        else
        {
            // Once the player's model is shown, further player calls do nothing until an AI model
            // replaces it.
            if (playerModle) { return; }
            modelCheckNumber = number;
            playerModle = true;
        }

        // toGlobe is true only when the AI racket already shown is requested again with a
        // different lock state.
        RacketModelManager.Instance.RacketModelSet(number, racketModelCheck,isLock,toGlobe);
        lockCheck = isLock;
    }

    public void TitleButton()
    {
        SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
    }

    public void BattleStart()
    {
        //選んだ場所のEvent参照
        EnemyRacket.setNumber = vsNumber;
        EnemyRacket.aiNumberSet = true;
        // Counting a ranking play also stops the tutorial dialog from appearing on later visits.
        SaveData.RankingPlayCount++;
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
    }

    public void RacketSelect()
    {
        // Records the ranking scene as the one the racket select screen returns to.
        RacketSelectManager.BackSceneSet(SceneName.Ranking);
        SceneChange.FadeCanvasGroup(SceneName.RacketSelect.ToString());
    }

    public void RankingSet(int number)
    {
        SaveData.PlayerRankingNumber = number;
    }

    public void UserSettingCheck()
    {
        // The user settings dialog opens only while UserDataSet is 0.
        if (SaveData.UserDataSet == 0)
        {
            userSettingDialog.SetActive(true);
        }
    }
}
