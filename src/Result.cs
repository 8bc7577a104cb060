/*
 * Base class for match result screens. When enabled, it hides the next-level button if there is no
 * next opponent or stage. ResultStart turns on the win or lose panel and points the protected
 * label at that panel's enemy text, which subclasses then fill. It also shows set-score objects
 * according to setCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour
{
  [SerializeField]
  private GameObject[] winScors;

  [SerializeField]
  private GameObject[] losScors;

  [SerializeField]
  private GameObject winUI;

  [SerializeField]
  private GameObject loseUI;

  [SerializeField]
  private Text winEnemylabel;

  [SerializeField]
  private Text losEnemylabel;

  protected Text label;

  /// <summary>
  /// スコア関係の格納
  /// </summary>
  public Image[] winScoreBackList_Player;
  public Image[] winScoreBackList_Enemy;
  public Text[] winScoreList_Player;
  public Text[] winScoreList_Enemy;

  public Image[] losScoreBackList_Player;
  public Image[] losScoreBackList_Enemy;
  public Text[] losScoreList_Player;
  public Text[] losScoreList_Enemy;

  [SerializeField]
  private GameObject winNextLevelButton;

  private void OnEnable()
  {
    //最高ステージ確認、nextbutton消去
    MaxLevelCheck();
  }

  public virtual void ResultStart(bool winIsPlayer,int setCount)
  {
    // The win objects are the default; a loss swaps both the score set and the label.
    GameObject[] scors = winScors;
    label = winEnemylabel;
    //勝利時と敗北時
    if (winIsPlayer)
    {
      winUI.SetActive(true);
    }
    else
    {
      loseUI.SetActive(true);
      scors = losScors;
      label = losEnemylabel;
    }

    //セットスコア設定
    if (setCount < 3 && scors != null)
    {
      // setCount 2 shows the first score object, 0 or 1 shows the first two, and 3 or more shows
      // none.
      scors[0].SetActive(true);
      if (setCount < 2)
        scors[1].SetActive(true);
    }
  }
  
  //最高ステージ確認、nextbutton消去
  private void MaxLevelCheck()
  {
    // In normal play the last aiPara opponent has no next level. In stage play the button is
    // hidden once the stage number reaches the stage table length.
    if ((!GameControllerBase.StageGame && EnemyRacket.setNumber == EnemyAI.aiPara.Count - 1) ||
        (GameControllerBase.StageGame && StageMst.StageNumCheck >= StageSelectManager.stageMsts.Length))
    {
      winNextLevelButton.SetActive(false);
    }
  }
}
