/*
 * Shows the saved coin, point or life count in a Text label and eases the shown number toward the
 * saved value whenever the value changes while the label is enabled. OnEnable shows the current
 * value at once, so the easing only covers changes made while enabled. Each frame the value moves
 * by 1 plus a tenth of the remaining gap, clamped so it never overshoots.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondTextSet : MonoBehaviour
{
    public enum ItemType
    {
        Coin,
        Point,
        Life,
    }

    public ItemType itemType;

    [SerializeField]
    Text uILabel;

    void OnValidate()
    {
        if (uILabel == null)
        {
            // Fills the label from the same GameObject when none is assigned in the inspector.
            uILabel = this.gameObject.GetComponent<Text>();
        }
    }

    void OnEnable()
    {
        if (uILabel == null)
        {
            uILabel = this.gameObject.GetComponent<Text>();
        }

        if (uILabel != null)
        {
            uILabel.text = HaveNum().ToString();
        }

        // Starting the shown value at the saved value means enabling the label shows no count-up.
        nowDiamon = HaveNum();
    }

    // Update is called once per frame
    void Update()
    {
        if (uILabel != null)
        {
            CoinCheck();
        }
    }

    void CoinCheck()
    {
        if (nowDiamon < HaveNum())
        {
            // The step grows with the gap: shown 0 and saved 100 gives a step of 11, then 9.9, so
            // the number slows as it nears the target.
            nowDiamon += 1.0f + Mathf.Abs(Mathf.Abs(HaveNum()) - Mathf.Abs(nowDiamon)) / 10.0f;
            if (nowDiamon > HaveNum())
            {
                nowDiamon = HaveNum();
            }
        }
        if (nowDiamon > HaveNum())
        {
            nowDiamon -= 1.0f + Mathf.Abs(Mathf.Abs(HaveNum()) - Mathf.Abs(nowDiamon)) / 10.0f;
            if (nowDiamon < HaveNum())
            {
                nowDiamon = HaveNum();
            }
        }

        // The eased float is truncated for display.
        uILabel.text = ((int)nowDiamon).ToString();
    }

    private float nowDiamon = 0;

    /// <summary>
    /// Any item type other than Coin or Point reads the life count.
    /// </summary>
    int HaveNum()
    {
        if (itemType == ItemType.Coin)
        {
            return SaveData.CoinCount;
        }
        else if (itemType == ItemType.Point)
        {
            return SaveData.PointCount;
        }
        else
        {
            return SaveData.LifeCount;
        }
    }
}
