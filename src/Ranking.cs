/*
 * Represents one row of the ranking list. RankingManager instantiates the row, calls
 * RankingInitialize with its rank, name, AI index and flags, then sets its manager. Each Update
 * checks how close the row is to a canvas frame point. Within 50 units the row highlights or greys
 * itself, and an open row writes its battle number into RankingManager.vsNumber. The row then
 * refreshes the parameter gauges and asks the manager for the matching racket model and globe
 * country. The player's row also follows later changes to the saved country and user name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//ランキングリストに表示されるランキング用データ

public class Ranking : MonoBehaviour
{
    [SerializeField]
    private Text rankingNumberText;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Image countryImage;
    [SerializeField]
    private Color selectColor = Color.white;
    [SerializeField]
    private Color notSelectColor = Color.white;
    [SerializeField]
    private int battleNumber;
    [SerializeField]
    private GameObject selectLock;
    [SerializeField]
    private Text openRankText;
    [SerializeField]
    private ParameterCheck parameterCheck;
    [SerializeField]
    private GameObject canvasFrame;
    [SerializeField]
    private Image nodeFrame;
    [SerializeField]
    private GameObject nodeParent;
    [SerializeField]
    private GameObject RacketOpenImage;
    [SerializeField]
    private AIParameter.Country country;

    private int countryNumber;

    private string playerName = string.Empty;
    private bool selectOn = true;
    public RankingManager manager;
    private bool isPlayer;
    private int playerNumber = 1;
    private PointerEventData eventData;

    // Use this for initialization
    void Start()
    {
        eventData = new PointerEventData(EventSystem.current);
    }

    // Update is called once per frame
    void Update()
    {
        //ランキング画面にある
        eventData.position = canvasFrame.transform.position;
        // The row counts as centred while the frame point is within 50 units of it vertically.
        // Because this runs every frame, a centred row repeats its requests each frame, and the
        // manager ignores unchanged ones.
        Vector3 nodePos = transform.InverseTransformPoint(eventData.position);
        if (Mathf.Abs(nodePos.y) < 50f && selectOn)
        {
            nodeFrame.color = selectColor;
            nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
            RankingManager.vsNumber = battleNumber;
            ParaCheck();
            // The player's row shows the player's saved racket; AI rows use the racket number of
            // their aiPara entry.
            if (isPlayer)
            {
                manager.RacketModelChenge(playerNumber, true, country);
            }
            else
            {
                manager.RacketModelChenge(EnemyAI.aiPara[battleNumber].racketNumber, false, country,false);
            }
        }
        else if (Mathf.Abs(nodePos.y) < 50f && !selectOn)
        {
            // A locked row still shows its opponent, with blank gauges and the model requested as
            // locked. vsNumber is not written, so a locked row never becomes the battle target.
            nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(50f, 0f, 0f);
            nodeFrame.color = notSelectColor;
            ParaCheck(true);
            manager.RacketModelChenge(EnemyAI.aiPara[battleNumber].racketNumber, false, country,true);
        }
        else if (Mathf.Abs(nodePos.y) >= 50f)
        {
            nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(50f, 0f, 0f);
            nodeFrame.color = notSelectColor;
        }
        
        if (isPlayer)
        {
            // countryNumber and playerName cache the values last shown, so the sprite and text are
            // rewritten only when the save data changes.
            if(SaveData.CountrySelect != countryNumber)
            {
                countryNumber = SaveData.CountrySelect;
                country = (AIParameter.Country)countryNumber;
                countryImage.sprite = RacketModelManager.Instance.CountryImageList[countryNumber];
            }
            if(SaveData.UserName != playerName)
            {
                playerName = SaveData.UserName;
                nameText.text = playerName;
            }
        }
    }

    public void RankingInitialize(int rankingNumber, string name, int enemyNumber, bool canFight, bool isPlayer, bool playerIns)
    {
        //数字の場所合わせ
        string rank = string.Empty;
        // Rows below an inserted player, and the player row when the saved number is 0, take their
        // rank from index enemyNumber - 1. With saved number 0 the player is the last row with
        // enemyNumber 0, so aiNumber is -1 and a fixed label is used instead of an aiPara rank.
        if((!isPlayer && playerIns) || (isPlayer && SaveData.PlayerRankingNumber == 0))
        {
            int aiNumber = enemyNumber - 1;
            if (aiNumber < 0)
            {
                rank = "101位";
                if (Language.NowLanguage == Language.LANGUAGE.English) rank = "101st";
            }
            else
            {
                rank = EnemyAI.aiPara[aiNumber].rank;
                if (Language.NowLanguage == Language.LANGUAGE.English) rank = EnemyAI.aiPara[aiNumber].rankEng;
            }
        }
        else if(isPlayer && SaveData.PlayerRankingNumber != 100)
        {
            rank = EnemyAI.aiPara[enemyNumber - 1].rank;
            if (Language.NowLanguage == Language.LANGUAGE.English) rank = EnemyAI.aiPara[enemyNumber - 1].rankEng;
        }
        else
        {
            rank = EnemyAI.aiPara[enemyNumber].rank;
            if (Language.NowLanguage == Language.LANGUAGE.English) rank = EnemyAI.aiPara[enemyNumber].rankEng;
        }

        //パラメーター設定
        if (!isPlayer)
        {
            // AI rows take their country from aiPara. An AI row above the player also shows
            // RacketOpenImage when its row number is in the manager's unlock list and the racket
            // at that list index + 1 is not yet open.
            country = EnemyAI.aiPara[enemyNumber].country;
            if (!playerIns)
            {
                for (int i = 0; i < manager.RacketOpenList.Count; i++)
                {
                    if (manager.RacketOpenList[i] == rankingNumber)
                    {
                        if (SaveData.RacketOpenLoad(i + 1) == 0)
                        {
                            RacketOpenImage.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        else
        {
            // The player row reads its country, name and racket from save data; Update keeps the
            // country and name current afterwards.
            country = (AIParameter.Country)SaveData.CountrySelect;
            countryNumber = SaveData.CountrySelect;
            playerName = name;
            playerNumber = SaveData.PlayerSelectRacket;
        }

        rankingNumberText.text = rank;
        countryImage.sprite = RacketModelManager.Instance.CountryImageList[(int)country];
        nameText.text = name;
        // battleNumber is the aiPara index used for the gauges, the model and the battle target.
        battleNumber = enemyNumber;

        //対戦可能不可確認
        if (!canFight && !isPlayer)
        {
            selectLock.SetActive(true);
            selectOn = false;
        }
        this.isPlayer = isPlayer;
    }

    public void BattleStart()
    {
        //選んだ場所のEvent参照
        EnemyRacket.setNumber = RankingManager.vsNumber;
        EnemyRacket.aiNumberSet = true;
        SceneChange.FadeCanvasGroup(SceneName.Game.ToString());
    }

    public void ParaCheck(bool isLock = false)
    {
        //パラメータチェック
        parameterCheck.ParameterCheckButton(battleNumber, isPlayer, isLock);
    }
}
