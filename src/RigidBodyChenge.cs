/*
 * Toggles the ball between two sizes and between two gravity values; each toggle works only when
 * its own flag and the master chenge flag are both set. The gravity toggle writes both the ball's
 * grabity field and the global Physics.gravity.
 */
using UnityEngine;

public class RigidBodyChenge : MonoBehaviour {
    [SerializeField]
    private bool chenge;

    [SerializeField]
    private bool ballSizeChenge;
     bool ballChenge;

    [SerializeField]
    private bool gravityScaleChenge;
     bool gravityChenge;
    [SerializeField]
    private BallMove ball;

    float gravityScale_A = -9.81f;
    [SerializeField]
    private float gravityScale_B = -5f;

    // Use this for initialization
    void Start () {
        // gravityChenge starts true unless the ball already uses -9.81, so the first GravityChenge
        // moves away from the current value: from -9.81 it goes to gravityScale_B, and from any
        // other value it goes to -9.81.
        if(ball.grabity == gravityScale_A)
        {
            gravityChenge = false;
        }
        else
        {
            gravityChenge = true;
        }
    }

    // Update is called once per frame
    void Update () {

	}

    public void BallSizeChenge()
    {
        if (!ballSizeChenge || !chenge) return;

        // ballChenge starts false, so the first call enlarges the ball to 1.5.
        if (ballChenge)
            ball.transform.localScale = new Vector3(1,1,1);
        else
            ball.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        ballChenge = !ballChenge;
    }

    public void GravityChenge()
    {
        if (!gravityScaleChenge || !chenge) return;

        float grab = 10f;
        if (gravityChenge)
            grab = gravityScale_A;
        else
            grab = gravityScale_B;

        gravityChenge = !gravityChenge;
        ball.grabity = grab;
        // Physics.gravity applies to every rigidbody in the scene, not only to the ball.
        Physics.gravity = new Vector3(0,grab,0);
    }
}
