/*
 * Tweens the camera after a shot. MoveCheck aims it at a point derived from the shot, while
 * MoveReset or a small or curved shot sends it back to its local origin, and RotateReset zeroes
 * the yaw in place. Each of these records the start pose and resets moveTime. Update then adds
 * deltaTime × moveSpeed, maps the result through moveCurve clamped to 0–1, and lerps position and
 * rotation until moveTime reaches 1. The movePosition and moveRotate flags decide which of the two
 * parts move.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    [SerializeField]
    private BallMove ballMove;

    public bool moveCheck = false;

    private float cameraAngleY = 0;
    private float cameraAngleX = 0;
    private Quaternion startAngle;
    private float moveTime = 0;
    private bool backPos = false;
    public AnimationCurve moveCurve;
    public float zMoveMath = 2;

    private Vector3 startPos = Vector3.zero;
    private Vector3 cameraPos = new Vector3(0,0, 0);
    [SerializeField]
    private float movePosZMax = -2.5f;
    [SerializeField]
    private float defaultPosZ = -3.1f;

    [SerializeField]
    private float moveSpeed = 1;

    public bool moveRotate = true;
    public bool movePosition = true;
    /// <summary>
    /// Static copies: in debug, the first instance stores its inspector choices here, and later
    /// instances take them from here.
    /// </summary>
    public static bool moveRotateCheck = true;
    public static bool movePositionCheck = true;
    public static bool firstCheck = true;

    void Start()
    {
        if (GameControllerBase.IsDebug)
        {
            if(firstCheck)
            {
                moveRotateCheck = moveRotate;
                movePositionCheck = movePosition;
                firstCheck = false;
            }
            moveRotate = moveRotateCheck;
            movePosition = movePositionCheck;
        }
        MoveReset();
    }

    // Update is called once per frame
    void Update()
    {
        if(moveTime >= 1)
        {
            moveCheck = false;
            return;
        }
        if (!moveCheck)
            return;

        moveTime += Time.deltaTime * moveSpeed;

        float moveTime2 = moveCurve.Evaluate(moveTime);
        // The curve may overshoot, so the clamp keeps the lerps between the start and target
        // poses.
        moveTime2 = Mathf.Clamp(moveTime2,0,1);

        if(backPos)
        {
            if (movePosition)
            {
                transform.localPosition = Vector3.Lerp(startPos, Vector3.zero, moveTime2);
            }
            if (moveRotate)
            {
                transform.localRotation = Quaternion.Lerp(startAngle, Quaternion.Euler(Vector3.zero), moveTime2);
            }
            
            return;
        }


        if(movePosition)
        {
            MovePosition(moveTime2);
        }

        if(moveRotate)
        {
            MoveRotate(moveTime2);
        }
    }

    private void MovePosition(float time)
    {
        transform.position = Vector3.Lerp(startPos, cameraPos, time);
    }

    private void MoveRotate(float time)
    {
        transform.localRotation = Quaternion.Lerp(startAngle, Quaternion.Euler(cameraAngleX, cameraAngleY, 0), time);
    }

    public void MoveCheck(Vector3 ballPos,Vector3 hitPos,Vector3 hitPower,float aimAngle, bool isCurve = false)
    {
        var power = hitPower.z;
        // With movePosZMax -2.5 and zMoveMath 2, hitPower.z -3 gives a target z of -4.0. Because
        // that is below -3.1, the height rises by (4.0 - 3.1) / 2 = 0.45, and the new height is
        // also used as pitch in degrees.
        float zRotate = (movePosZMax + (power / zMoveMath));
        float posY = transform.position.y;

        cameraAngleX = 0;

        //軌道が大きいと自動で高くしてくれる機能かも
        if(zRotate < -3.1f)
        {
            posY += (Mathf.Abs(zRotate) - Mathf.Abs(defaultPosZ)) / 2.0f;
            cameraAngleX = posY;
        }

        // x is extrapolated along ballPos: ballPos (0.5, y, 2), ball z -1 and target z -4 give a
        // factor of -1.5, so x = hitPos.x - 0.75.
        var z = (zRotate - ballMove.transform.position.z) / ballPos.z;
        var x = hitPos.x + ballPos.x * z;
        var point = x;

        // Yaw is 180 minus |aimAngle|, so a near-straight shot gives a small yaw. Under 5 degrees
        // it snaps to 0, and a positive aimAngle flips the sign: 170 gives -10.
        cameraAngleY = 180 - Mathf.Abs(aimAngle);
        bool ReturnCheck = false;
        // A target within 0.3 of centre with no pull-back, or a curve shot, just returns the
        // camera home.
        if (Mathf.Abs(point) <= 0.3f && zRotate >= -3.1f)
        {
            ReturnCheck = true;
        }
        if (ReturnCheck || isCurve)
        {
            MoveReset();
            return;
        }

        if(cameraAngleY < 5)
        {
            cameraAngleY = 0;
        }

        backPos = false;
        cameraPos = new Vector3(x, posY, zRotate);
        startPos = transform.position;
        if (aimAngle > 0)
        {
            cameraAngleY = -cameraAngleY;
        }
        StartReset();
    }

    /// <summary>
    /// Keeps the current position and zeroes the yaw; pitch stays at the last cameraAngleX.
    /// </summary>
    public void RotateReset()
    {
        backPos = false;
        startPos = transform.position;
        cameraPos = startPos;
        cameraAngleY = 0;
        StartReset();

    }

    public void MoveReset()
    {
        backPos = true;
        startPos = transform.localPosition;
        StartReset();
    }

    private void StartReset()
    {
        moveCheck = true;
        startAngle = transform.localRotation;
        moveTime = 0;
    }
}
