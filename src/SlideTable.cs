/*
 * Slides a table along z when the ball hits it, and glides it home when the rally ends. A hit
 * lerps it by slideVolume, clamped to ±0.8, widening the edge setup by the distance travelled. At
 * rally end the edges reset and the return runs at double speed. Both moves share moveTime and
 * keep x and y at home.
 */
using UnityEngine;

/// <summary>
/// 台がスライドしながら元の位置に戻る処理
/// </summary>
public class SlideTable : MonoBehaviour
{
    [SerializeField]
    GameControllerBase gameControllerBase = null;

    [SerializeField]
    bool moveRight = false;

    [SerializeField]
    BallMove ball = null;

    [SerializeField]
    EdgeSetting edgeSet = null;

    [SerializeField]
    Vector3 slideVolume = Vector3.zero;

    [SerializeField]
    float moveSpeed = 1;

    Vector3 defaultPosition = Vector3.zero;

    Vector3 moveStartPos = Vector3.zero;
    Vector3 moveEndPos = Vector3.zero;

    float moveTime = 0;
    bool moveCheck = false;

    bool backMove = false;

    // Use this for initialization
    void Start()
    {
        // Home is captured once in Start, so every return goes back here.
        defaultPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

        // A return already underway is not restarted, and clearing moveCheck cancels any slide in
        // progress.
        if (ball.rallyEnd && !backMove)
        {
            moveStartPos = transform.localPosition;
            moveEndPos = defaultPosition;

            moveTime = 0;
            moveCheck = false;

            backMove = true;

            edgeSet.EdgeReset();
        }
        if (backMove)
        {
            // Double speed halves the move time; with moveSpeed 1, the return takes 0.5 seconds.
            moveTime += Time.deltaTime * moveSpeed * 2; ;
            transform.localPosition = new Vector3(defaultPosition.x,
                                      defaultPosition.y,
                                      Mathf.Lerp(moveStartPos.z,
                                                 moveEndPos.z, moveTime));

            if (moveTime >= 1)
            {
                backMove = false;
                moveTime = 0;
            }
        }

        if (moveCheck)
        {
            moveTime += Time.deltaTime * moveSpeed;
            transform.localPosition = new Vector3(defaultPosition.x,
                                      defaultPosition.y,
                                      Mathf.Lerp(moveStartPos.z,
                                                 moveEndPos.z, moveTime));

         

            // The distance from home along z widens the edges. A 0.3 slide sets both edge values
            // to 0.95, moves the two supports 0.3 apart in opposite z directions, and lengthens
            // the net's z size by 0.3.
            float moveNormalize = Mathf.Abs(transform.localPosition.z - defaultPosition.z);
           
            edgeSet.EdgeSet(
                0.65f + moveNormalize , 0.65f + moveNormalize  ,moveRight ,
                new Vector3(edgeSet.NetSurporterDefaultPos.x, edgeSet.NetSurporterDefaultPos.y,
                            edgeSet.NetSurporterDefaultPos.z + moveNormalize),
                !moveRight,
                new Vector3(edgeSet.NetSurporterDefaultPos_1.x,
                            edgeSet.NetSurporterDefaultPos_1.y, edgeSet.NetSurporterDefaultPos_1.z - moveNormalize),
                new Vector3(edgeSet.GetDefalutNetSize.x,edgeSet.GetDefalutNetSize.y,edgeSet.GetDefalutNetSize.z + moveNormalize)
            );

            if (moveTime >= 1)
            {

                moveTime = 0;
                moveCheck = false;

            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            // Hits are ignored while the ball has noHit set, after the rally ends, or during the
            // serve interval.
            if (ball.noHit || ball.rallyEnd || gameControllerBase.serveInterval)
            {
                return;
            }
            moveStartPos = transform.localPosition;
            moveEndPos = transform.localPosition + slideVolume;

            moveTime = 0;
            // Targets past ±0.8 are clamped to 0.8 with the sign of slideVolume, and x and y snap
            // to home. A start at 0.6 plus a 0.4 slide stops at 0.8, not 1.0.
            if (Mathf.Abs(moveEndPos.z) > 0.8f)
            {
                float setNum = 0.8f;
                if (slideVolume.z < 0)
                {
                    setNum = -0.8f;
                }
                moveEndPos = new Vector3(defaultPosition.x, defaultPosition.y, setNum);
            }
            moveCheck = true;

        }
    }
}
