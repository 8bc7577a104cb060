/*
 * Drives one racket entry in a scrolling select list and reports its state to a
 * RacketSelectManager. NodeUpdate, called from elsewhere, measures the entry's vertical offset
 * from a canvas frame point. Within 350 units it shows the entry's contents. On first coming
 * within 75 units it either selects the racket or marks it unselected, depending on setOn, and
 * asks the manager to check the model. The button handlers send selection and purchase requests to
 * the manager and subtract coins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RacketSelectParameter : MonoBehaviour {

  //ラケットセレクトマネージャー
  public RacketSelectManager manager;
  [SerializeField]
  private Button setButton;
  [SerializeField]
  private GameObject canvasFrame;
  [SerializeField]
  private Image nodeFrame;
  [SerializeField]
  private GameObject nodeParent;
  //色
  [SerializeField]
  private Color selectColor;
  [SerializeField]
  private Color notSelectColor;
  //ラケットパラメーター
  public GameObject selectOn;
  public GameObject lockImage;
  public Image racketImage;
  public Text worldOpenRankText;
  public Text stageOpenRackText;
  //数字
  public int number,nodeNumber;
  //購入ボタン
  public Button purchaseButton;
  //購入額
  [System.NonSerialized]
  public int purchaseVolume;
  public bool toll;

  private PointerEventData eventData;
  private bool inScreen;
  public bool setOn;
  private bool setRacket;

  public RacketSelectManager SetManager
  {
    set { manager = value; }
  }
  
  void Start()
  {
    // NodeUpdate writes its position into eventData, so it must not run before Start has created
    // it.
    eventData = new PointerEventData(EventSystem.current);
  }

  public void NodeUpdate()
  {
    eventData.position = canvasFrame.transform.position;
    // nodePos.y is the frame point's height in this entry's local space, which is its vertical
    // distance from the entry.
    Vector3 nodePos = transform.InverseTransformPoint(eventData.position);
    // An offset of exactly 350 changes nothing in either direction, so the current visibility is
    // kept.
    if (Mathf.Abs(nodePos.y) < 350f && !inScreen)
    {
      inScreen = true;
      nodeParent.SetActive(true);
    }
    else if (Mathf.Abs(nodePos.y) > 350f && inScreen)
    {
      inScreen = false;
      nodeParent.SetActive(false);
    }
    // Hidden entries skip selection, and so does every entry in any frame where the manager
    // reports a touch scroll.
    if (!inScreen || manager.TouchScroll)
    {
      return;
    }
    // setRacket latches, so the select or deselect runs once each time the entry enters the
    // 75-unit band, not every frame; leaving the band clears the latch.
    if (!setRacket && Mathf.Abs(nodePos.y) < 75f)
    {
      setRacket = true;
      if (setOn)
      {
        nodeFrame.color = selectColor;
        // A selected entry's contents sit at x 0; any other entry is shifted to x -65.
        nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(0f,0f,0f);
        manager.RacketSelect(number,nodeNumber);
        manager.selectNodeNumber = nodeNumber;
      }
      else
      {
        nodeFrame.color = notSelectColor;
        nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(-65f,0f,0f);
        manager.NotRacketSelect();
      }
      manager.ModelCheck(number,setOn);
    }
    else if (Mathf.Abs(nodePos.y) >= 75f)
    {
      setRacket = false;
      nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(-65f,0f,0f);
      nodeFrame.color = notSelectColor;
    }
  }

  public void NameChenge(string name)
  {
  }

  //ラケット選択
  public void RacketSelectButton()
  {
    // The manager gets this entry's number before Select is called with the inverse of setOn, and
    // then scrolls to this node.
    manager.RacketNumber = number;
    manager.Select(!setOn);
    manager.TouchScrollSet(nodeNumber);
  }

  public void PurchaseRacket()
  {
    // A price equal to the coin count is allowed. Coins are subtracted only after the manager and
    // the model manager have been updated.
    if(purchaseVolume > SaveData.CoinCount)
    {
      Debug.Log("購入できません");
      return;
    }
    manager.RacketSelectSet(number,true);
    RacketModelManager.Instance.RacketImageSet(number,racketImage);
    Debug.Log("購入しました。");
    SaveData.CoinCount -= purchaseVolume;
  }
}
