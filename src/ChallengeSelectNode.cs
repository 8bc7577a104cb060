/*
 * Shows one challenge entry in a scrolling list and selects it when the canvas frame's position
 * lies within 95 units vertically of this node's pivot. On entering that band it colours the
 * frame, moves the child content back to zero offset, reports its gimmickNumber to the manager,
 * and fills the shared title and detail text. Outside the band it shifts the content 50 units
 * right and uses the unselected colour. Update does nothing until a manager is assigned, and
 * gimmickNumber is 1-based, so it is normally set through NodeSet before use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeSelectNode : MonoBehaviour
{
    public ChallengeSelectManager manager;
    [SerializeField]
    GameObject canvasFrame;
    [SerializeField]
    Text challengeDetailTitle;
    [SerializeField]
    Text challengeDetailText;
    [SerializeField]
    Image nodeFrame;
    [SerializeField]
    GameObject nodeParent;
    public int gimmickNumber = 1;
    [SerializeField]
    Image gimmickImage;
    public Image GimmickImage
    {
        get
        {
            return gimmickImage;
        }
    }

    private UnityEngine.EventSystems.PointerEventData eventData;
    bool setOn = false;

    [SerializeField]
    Color selectColor = Color.white;
    [SerializeField]
    Color notSelectColor = Color.white;

    /// <summary>
    /// Indexed by gimmickNumber - 1, so gimmickNumber must be 1 to 7; for example, gimmickNumber 3
    /// shows the third entry.
    /// </summary>
    string[] challengeTitleString =
    {
        "Hole",
        "Slide",
        "ForeHole",
        "Slope",
        "Hit",
        "Move",
        "FallOut",
    };

    /// <summary>
    /// Localization keys in the same order as the titles, resolved through Localization.GetText.
    /// </summary>
    string[] challengeTextString =
    {
        "103",
        "104",
        "105",
        "106",
        "107",
        "108",
        "109",
    };

    // Use this for initialization
    void Start()
    {
        // Created once and reused each frame only to carry a position.
        eventData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
    }

    // Update is called once per frame
    void Update()
    {
        if (manager == null)
        {
            return;
        }

        eventData.position = canvasFrame.transform.position;
        // Converting into this node's local space measures the frame's distance from this node's
        // pivot, so only the local y offset decides selection.
        Vector3 nodePos = transform.InverseTransformPoint(eventData.position);

        // setOn makes the selection work run once per entry into the band rather than every frame:
        // a local y of 40 selects the node, and a later 120 clears it.
        if (Mathf.Abs(nodePos.y) < 95.0f && !setOn)
        {
            setOn = true;

            nodeFrame.color = selectColor;

            nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            manager.SelectNumber = gimmickNumber;
            challengeDetailTitle.text = challengeTitleString[gimmickNumber - 1];
            challengeDetailText.text = Localization.GetText(challengeTextString[gimmickNumber - 1]);
            // Japanese text gets a slightly larger font than every other language.
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                challengeDetailText.fontSize = 20;
            }
            else
            {
                challengeDetailText.fontSize = 18;
            }
        }
        else if (Mathf.Abs(nodePos.y) >= 95.0f)
        {
            // Clearing setOn lets the node select itself again the next time the frame comes back
            // within range.
            setOn = false;

            nodeParent.GetComponent<RectTransform>().localPosition = new Vector3(50.0f, 0.0f, 0.0f);

            nodeFrame.color = notSelectColor;
        }
    }

    /// <summary>
    /// ノードの初期化
    /// </summary>
    /// <param name="gimmickNumber"></param>
    public void NodeSet(int gimmickNumber)
    {
        this.gimmickNumber = gimmickNumber;
    }
}
