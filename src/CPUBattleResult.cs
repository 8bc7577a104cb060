/*
 * Shows the result of a level-select match against the computer and awards medals when the player
 * wins. ResultStart lets the base class pick the win or lose panel and label, writes the CPU level
 * into that label, and on a win starts the MedalCheck coroutine. MedalCheck compares the stored
 * clear count for the level with the chosen difficulty and records the higher count. It adds one
 * to the saved total of each newly earned medal tier, then runs the dialog's timed sequence.
 */
using UnityEngine;
using System.Collections;

public class CPUBattleResult : Result {

    [SerializeField]
    private PlayGameController playGameController;
    [SerializeField]
    private GameObject medalGetDialog;
    [SerializeField]
    private GameObject medalDialogParent;
    [SerializeField]
    private GameObject[] medalImages;
    [SerializeField]
    private GameObject touchArea;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  //試合開始
  public override void ResultStart(bool winIsPlayer,int setCount)
  {
    base.ResultStart(winIsPlayer, setCount);

    // Displayed levels are one-based: an enemy setNumber of 0 is shown as LV.1 and is also the key
    // for the saved clear record.
    int level = EnemyRacket.setNumber + 1;
    label.text = "CPU    LV." + level;
    //ステージクリアしたらメダルを入手
    if (winIsPlayer)
    {
      StartCoroutine(MedalCheck(level));
    }

  }

  IEnumerator MedalCheck(int level)
  {
    int clearCheck = SaveData.LevelSelectClearLoad(level);
    int difficulty = LevelSelectManager.GetDifficulty;

    // Nothing is awarded once all three medals are held, or when the difficulty index is below the
    // stored count (stored 2, difficulty 1); the dialog then never opens.
    if (clearCheck >= 3 || difficulty < clearCheck) yield break;
    int getMedal = 0;

    // The branches record difficulty + 1 medals, with 3 for difficulty 2 or higher; for example,
    // difficulty 1 with stored 0 or 1 records 2.
    if (difficulty >= 2 && clearCheck <= 2)
    {
      SaveData.LevelSelectClearRecord(level, 3);
      getMedal = 3;
    }
    else if (difficulty >= 1 && clearCheck <= 1)
    {
      SaveData.LevelSelectClearRecord(level, 2);
      getMedal = 2;
    }
    else if (difficulty >= 0 && clearCheck <= 0)
    {
      SaveData.LevelSelectClearRecord(level, 1);
      getMedal = 1;
    }
    
    // Only tiers at or above the stored count are new, so each total grows once per newly earned
    // tier: with stored 1 and getMedal 3, one is added to tiers 1 and 2.
    for (int i = 0; i < getMedal; i++)
    {
      if (i >= clearCheck)
      {
        SaveData.MedalCountSaveRecord(i, SaveData.MedalCountSaveLoad(i) + 1);
      }
    }
    
    medalGetDialog.SetActive(true);

    // The dialog stays up for four seconds before the medal images are switched on.
    yield return new WaitForSeconds(4f);
    

    if (getMedal > 0)
    {
      medalDialogParent.SetActive(true);
      for (int i = 0; i < medalImages.Length; i++)
      {
        // This uses the same rule as the save loop: an image is lit only for a tier earned in this
        // win, and every other image is hidden.
        if (getMedal > i && i >= clearCheck)
        {
          medalImages[i].SetActive(true);
        }
        else
        {
          medalImages[i].SetActive(false);
        }
      }
    }

    // Flushes pending PlayerPrefs writes to disk.
    PlayerPrefs.Save();
    yield return new WaitForSeconds(1f);

    // touchArea appears one second after the medals, and the dialog closes four seconds after
    // that.
    touchArea.SetActive(true);
    yield return new WaitForSeconds(4f);

    medalGetDialog.SetActive(false);
  }
}
