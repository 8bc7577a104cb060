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

    /// <summary>
    /// Labels the result with the opponent's rank and name in the current language, or blank in
    /// gimmick games.
    /// </summary>
    public override void ResultStart(bool winIsPlayer, int setCount)
    {
        base.ResultStart(winIsPlayer, setCount);

        string name = enemyAi.para.nameJPN;
        if (Language.NowLanguage != Language.LANGUAGE.Japanese)
        {
            name = enemyAi.para.nameENG;
        }
        if (!PlayGameController.GimmickGame)
        {
            label.text = enemyAi.para.rank + " " + name;
        }
        else
        {
            label.text = string.Empty;
        }
    }
}
