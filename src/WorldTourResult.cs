/*
 * Labels the world tour result panel with the opponent's rank and name from enemyAi. Japanese
 * fields are used for Japanese and English fields for any other language. In a gimmick game the
 * label is left empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldTourResult : Result
{
    [SerializeField]
    private EnemyAI enemyAi;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void ResultStart(bool winIsPlayer, int setCount)
    {
        base.ResultStart(winIsPlayer, setCount);

        string name = enemyAi.para.nameJPN;
        string rank = enemyAi.para.rank;
        if (Language.NowLanguage != Language.LANGUAGE.Japanese)
        {
            name = enemyAi.para.nameENG;
            rank = enemyAi.para.rankEng;
        }
        if (!PlayGameController.GimmickGame)
        {
            label.text = rank + " " + name;
        }
        else
        {
            label.text = string.Empty;
        }
    }
}
