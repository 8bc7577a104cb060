/*
 * Makes a ring piece fall when the ball leaves it during a live rally and put itself back when the
 * rally ends. A contact is reported to the FallOutManager on the parent, which may call Fall. Fall
 * turns off the collider, adds a gravity Rigidbody and removes that body after 2 seconds. Once the
 * rally is over, Update starts Reset, which removes the body and, half a second later, restores
 * the collider and the starting local position.
 */
using System.Collections;
using UnityEngine;

//アイスホッケーのリングのように自動的に落ちてくるギミック
public class FallOutGimmick : MonoBehaviour
{
    [SerializeField]
    private GameControllerBase gameControllerBase;
    [SerializeField]
    private BallMove ball;
    private FallOutManager manager;
    private Collider col;
    private MeshRenderer mesh;
    private bool fall;
    //起動したときの位置を記録しておく用
    private Vector3 defaultPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        // Requires a FallOutManager on the parent transform.
        manager = transform.parent.GetComponent<FallOutManager>();
        col = GetComponent<Collider>();
        mesh = GetComponent<MeshRenderer>();
        defaultPos = transform.localPosition;
    }

    private void Update()
    {
        // Reset clears fall before its first yield, so this coroutine starts only once per fall
        // even though Update runs every frame.
        if (fall && ball.rallyEnd)
        {
            StartCoroutine(Reset());
        }
    }

    //落ちてくるタイミングを管理させる
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            // Contacts that happen outside live play are not reported.
            if (ball.noHit || ball.rallyEnd || gameControllerBase.serveInterval)
            {
                return;
            }
            manager.FallCheck(this);
        }
    }

    //落下させる
    public void Fall()
    {
        col.enabled = false;
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = true;
        fall = true;

        StartCoroutine(FallStop());
    }

    //落下した後少したってから停止 全部地面に止まると何かしら重くなるかもしれないので
    IEnumerator FallStop()
    {
        yield return new WaitForSeconds(2f);

        // If Reset has already run within these 2 seconds, the removal here is skipped.
        if (!fall)
        {
            yield break;
        }

        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
        }
    }

    //落下する前に硬直を解除させる
    IEnumerator Reset()
    {
        fall = false;
        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
        }

        yield return new WaitForSeconds(0.5f);

        col.enabled = true;
        transform.localPosition = defaultPos;
    }
}
