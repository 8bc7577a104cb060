using UnityEngine;

/// <summary>
/// The stage select screen.
/// </summary>
public class StageSelectManager : MonoBehaviour
{
    public static StageMst[] stageMsts = new StageMst[0];

    public Sprite[] tableImages;
    public Sprite[] trainingImages;
    public int SelectStageID { get; set; }
    public int RacketOpenCount { get; private set; }

    public void SelectNodeChenge(int racketNumber, AIParameter.Country country, bool isLock) { }
}
