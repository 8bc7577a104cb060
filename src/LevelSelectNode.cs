/*
 * Represents one level button. LevelButtonSet labels it, shows as many medals as the saved clear
 * record for that level, and highlights it if it is the manager's current enemy. A click calls
 * back into the manager, which dims the old selection before this node highlights itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectNode : MonoBehaviour
{
    [SerializeField]
    Text levelText = null;

    [SerializeField]
    Image frame = null;
    [SerializeField]
    Image frame2 = null;
    [SerializeField]
    Image[] medalBacks = null;

    [SerializeField]
    Color selectFrameColor = Color.white;
    [SerializeField]
    Color nonSelectFrameColor = Color.white;

    [SerializeField]
    Color selectBackColor = Color.white;
    [SerializeField]
    Color nonSelectBackColor = Color.white;

    [SerializeField]
    GameObject[] medals = null;
    LevelSelectManager manager;
    int nodeNumber = 0;
    /// <summary>
    /// Zero-based enemy number, one less than the shown level.
    /// </summary>
    int battleLevel = 0;

    public int BattleLevel
    {
        get
        {
            return battleLevel;
        }

        set
        {
            battleLevel = value;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void LevelButtonSet(LevelSelectManager manager, int nodeNumber, int level)
    {
        // GetEnemyNumber is zero-based while level starts at 1, hence the minus one.
        if (manager.GetEnemyNumber == (level - 1))
        {
            SelectOnChenge();
        }
        else
        {
            SelectOffChenge();
        }

        this.manager = manager;
        this.nodeNumber = nodeNumber;
        levelText.text = level.ToString();
        // The loaded value is a medal count. Medals whose index is below it are shown, so 2 lights
        // medals 0 and 1 and hides the rest.
        int loadMedalCount = SaveData.LevelSelectClearLoad(level);

        for (int i = 0; i < medals.Length; i++)
        {

            if (i < loadMedalCount)
            {
                medals[i].SetActive(true);
            }
            else
            {
                medals[i].SetActive(false);
            }
        }

        BattleLevel = level - 1;

    }


    /// <summary>
    /// The manager is called first so the old selection is dimmed before this node is highlighted
    /// and recorded.
    /// </summary>
    public void EnemySet()
    {
        manager.EnemySet(nodeNumber);
        SelectOnChenge();
        manager.SetNodeNumber = nodeNumber;

    }

    public void SelectOnChenge()
    {
        // The selected node is scaled up by 20% in x and y; z stays unchanged.
        transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        frame.color = selectFrameColor;
        frame2.color = selectBackColor;
        for (int i = 0; i < medalBacks.Length; i++)
        {
            medalBacks[i].color = selectBackColor;
        } 
    }

    public void SelectOffChenge()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        frame.color = nonSelectFrameColor;
        frame2.color = nonSelectBackColor;
        for (int i = 0; i < medalBacks.Length; i++)
        {
            medalBacks[i].color = nonSelectBackColor;
        }
    }

}
