/*
 * Moves the table-tennis ball and referees each rally. Before a serve, Update pins the ball to the
 * server's position until a double tap tosses it. Hit then sets the ball's velocity from a racket,
 * and FixedUpdate adds downForce, cutForce and curve forces while play is true. OnCollisionEnter
 * judges table and net contacts, and Update ends the rally when the ball drops below y 0, stays on
 * the table, or touches nothing for 3 s. Each ending goes to PlayGameController.RallyEnd or, in
 * training, to BallServeSet with StartSet. StartSet has to run before every point, because it
 * clears all rally flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BallMove : MonoBehaviour
{
    /// <summary>
    /// Flight body: forces and velocity go here, while spin torque goes to bollModel.
    /// </summary>
    private Rigidbody myRD;

    [SerializeField] private PlayGameController gameController;
    [SerializeField] private TrainingGameController trainingGameController;
    /// <summary>
    /// Set in OnEnable to gameController when one is assigned, else to trainingGameController; it
    /// carries the Serve and serveInterval flags used in both modes.
    /// </summary>
    private GameControllerBase gameControllerBase;
    [SerializeField] private Rigidbody bollModel;
    [SerializeField] private BallIntervalMove intervalMove;

    private TrailRenderer trail;

    private Vector3 rotation = new Vector3(0, 0, 0);
    [SerializeField] private static float rotatePower = 1000.0f;
    [SerializeField] private PlayerRacket player;
    [SerializeField] private EnemyRacket enemy;

    [SerializeField] private GameObject playerServePosition;
    [SerializeField] private GameObject enemyServePosition;
    /// <summary>
    /// Half-width limit for the serve position: Update clamps the server's x into [-serveSide,
    /// serveSide], by default [-0.65, 0.65].
    /// </summary>
    [SerializeField] private float serveSide = 0.65f; 

    [SerializeField] private BoundMark boundMark;

    [SerializeField] Gradient normalTrail;
    [SerializeField] Gradient cutTrail;
    /// <summary>
    /// Not serialized: Awake copies the trail's own gradient into it, so TrailSet with gradient 0
    /// restores the colours set on the TrailRenderer.
    /// </summary>
    Gradient smashTrail;

    [NonSerialized]
    public bool play = false;
    public bool rallyEnd = false;
    public bool serveBoundCheck = false;
    [NonSerialized]
    public int doubleTap = 0;
    private float doubleTapTime = 0;
    [NonSerialized]
    public bool serveThrow = false;

    [SerializeField]
    private bool netOver = false;
    /// <summary>
    /// Ball z at the last Hit. Its sign tells which side the shot came from, and 0 (after StartSet)
    /// makes Update treat the net as already crossed.
    /// </summary>
    private float hitPosZ = 0;
    private bool serveEnd = false;
    /// <summary>
    /// Set on touching a collider tagged Net and judged at the next table bounce, either as a Net
    /// fault or, on the serve's first far-side bounce, as a let.
    /// </summary>
    private bool netTouch = false;
    /// <summary>
    /// True from a counted table bounce until the ball leaves the table; while true, further table
    /// contacts are not judged again.
    /// </summary>
    private bool bounce = false;
    private float bounceTime = 0;
    /// <summary>
    /// True from any collision exit until the next collision enter, so it marks time spent touching
    /// nothing; Update adds that time to irregularCheckTime.
    /// </summary>
    private bool irregular = false; 
    private float irregularCheckTime = 0;

    /// <summary>
    /// True from a Hit until a valid bounce on the far side. While it is true Hit returns at once,
    /// so the ball can't be struck twice before it lands.
    /// </summary>
    public bool noHit = false;

    public float downForce = 0;
    public float cutForce = 0;

    public int rallyCount = 0;

    public bool smashCheck = false;

    private bool noRotate = false;

    public float curvePower = 0;

    [NonSerialized] public bool hitIsPlayer;

    [Header("Debug用")]
    public float grabity = -9.81f;

    [SerializeField]
    private Judge judge;

    [SerializeField]
    private Text speedText;

    /// <summary>
    /// Scale on curvePower in FixedUpdate, kept in [0.1, 5] by CurveMultiplication.
    /// </summary>
    private float multiplication = 1.0f;

    /// <summary>
    /// Extra force applied once at the next table bounce, then zeroed.
    /// </summary>
    private Vector3 boundCutPower = Vector3.zero;
    public Vector3 BoundCutPower
    {
        get
        {
            return boundCutPower;
        }
        set
        {
            boundCutPower = value;
        }
    }

    void Awake()
    {
        myRD = GetComponent<Rigidbody>();
        // The default Rigidbody limit is 7 rad/s; without a higher cap, torque scaled by
        // rotatePower (1000) would be cut off.
        bollModel.maxAngularVelocity = 100000;
        trail = GetComponent<TrailRenderer>();
        smashTrail = trail.colorGradient;
    }
    private void OnEnable()
    {
        if(gameController != null)
        {
            gameControllerBase = gameController;
        }
        else
        {
            gameControllerBase = trainingGameController;
        }
    }
    void Start()
    {
        // In a match Start does not place the ball; Initialize runs the same StartSet from
        // outside.
        if(GameControllerBase.Training)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        StartSet();
    }

    void FixedUpdate()
    {
        if(play)
        {
            // Applied on every physics step while in play; StartSet resets both forces to 0.
            myRD.AddForce(0, -downForce, cutForce);
            if(cutForce > 0)
            {
                myRD.velocity = new Vector3(myRD.velocity.x, myRD.velocity.y, Mathf.Clamp(myRD.velocity.z,float.NegativeInfinity,-1));
            }
            else if(cutForce < 0)
            {
                myRD.velocity = new Vector3(myRD.velocity.x, myRD.velocity.y, Mathf.Clamp(myRD.velocity.z, 1, float.PositiveInfinity));
            }

            if (GameControllerBase.IsDebug && speedText != null)
            {
                speedText.text = myRD.velocity.z.ToString();
            }
            if(GameControllerBase.CurveCheck)
            {
                Vector3 v = GetComponent<Rigidbody>().velocity;
                // Velocity crossed with an up vector gives a sideways force, so the path curves
                // left or right by the sign of curvePower, scaled by CurveMultiplication's factor
                // (1 until set). For example, v = (0,0,5) and curvePower = 2 give the force (10,0,0).
                Vector3 curvePos = Vector3.Cross(v, new Vector3(0, curvePower * multiplication, 0));
                myRD.AddForce(curvePos);
            }
        }
        
    }

    void Update()
    {
        bool serveWait = false;
        // The serve wait runs in matches and in the serve tutorial. Other training skips it
        // because StartSet already marks Serve true there.
        if(!GameControllerBase.Training || TutorialCheck.ServeTutorial)
        {
            if (!gameControllerBase.Serve && !serveThrow)
            {
                Vector3 pos = Vector3.zero;
                if (TutorialCheck.ServeTutorial || gameController.ServerIsPlayer)
                {
                    // The ball follows the server's marker in x and y but keeps its own z, with x
                    // clamped: a marker at x 0.9 puts the ball at x 0.65.
                    pos = new Vector3(Mathf.Clamp(playerServePosition.transform.position.x, -serveSide, serveSide), playerServePosition.transform.position.y, this.transform.position.z);
                }
                else
                {
                    pos = new Vector3(Mathf.Clamp(enemyServePosition.transform.position.x, -serveSide, serveSide), enemyServePosition.transform.position.y, this.transform.position.z);
                }
                this.transform.position = pos;
                if(intervalMove != null)
                {
                    intervalMove.Move();
                }
                
                // Flags the wait so the no-contact timer below doesn't run while the ball hangs at
                // the serve position.
                serveWait = true;
            }
        }

        //イレギュラー対策
        if(irregular && !serveWait)
        {
            // After 3 s with no contact the ball is moved to y -100. The y < 0 check below then
            // ends the rally in the same frame, unless it has already ended.
            irregularCheckTime += Time.deltaTime;
            if(irregularCheckTime >= 3)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                transform.position = new Vector3(-100, -100, -100);
            }
        }

        if(bounce && !rallyEnd)
        {
            // bounce stays true only while the ball is on the table, so resting or rolling there
            // for over 0.3 s ends the rally as TwoBounds.
            bounceTime += Time.deltaTime;
            if(bounceTime > 0.3f)
            {
                bounceTime = 0;
                bounce = false;
                rallyEnd = true;
                if(!GameControllerBase.Training)
                {
                    StartCoroutine(gameController.RallyEnd(false, () =>
                    {
                        var jugle = Judge.BallJugle.TwoBounds;
                        judge.gameObject.SetActive(true);
                        judge.JudgeAnim(jugle);
                    }));
                }
                else
                {
                    StartCoroutine(trainingGameController.BallServeSet(StartSet));
                }
                return;
            }
        }
        // netOver turns true once z changes sign from the side of the last hit: a shot from z 1.2
        // counts as over when z drops below 0.
        if(!netOver && hitPosZ > 0.0f)
        {
            if(transform.position.z < 0 && !rallyEnd)
            {
                netOver = true;
            }
        }
        else if(!netOver && hitPosZ < 0.0f)
        {
            if(transform.position.z > 0 && !rallyEnd)
            {
                netOver = true;
            }
        }
        // hitPosZ is 0 after StartSet and before any hit, and that state counts as the net being
        // crossed.
        if(hitPosZ == 0.0f)
        {
            netOver = true;
        }

        //打ってない状態でコートの場所の平面でぶつかったら判定ミスをする　一回バウンドチェック時から下のチェックに修正
        if (transform.position.y < 0 && !rallyEnd)
        {
            rallyEnd = true;
            if (!GameControllerBase.Training)
            {
                StartCoroutine(gameController.RallyEnd(false, () =>
                {
                    //リターンミスか二回バウンドの処理
                    var jugle = Judge.BallJugle.Out;
                    // Falling below y 0 after a shot that never bounced validly is Out; after a
                    // valid bounce (noHit cleared) the receiver missed, so the call is TwoBounds.
                    if (!noHit)
                    {
                        jugle = Judge.BallJugle.TwoBounds;
                    }
                    judge.gameObject.SetActive(true);
                    judge.JudgeAnim(jugle);
                }));
            }
            else
            {
                StartCoroutine(trainingGameController.BallServeSet(StartSet));
            }
            return;
        }

        if(!play && !serveThrow && !gameControllerBase.serveInterval)
        {
            // Only the player's own serve, or the serve tutorial, reads taps; a touch over a UI
            // element is ignored so button presses don't count.
            if((gameController != null && gameController.ServerIsPlayer) || TutorialCheck.ServeTutorial)
            {
                if (Input.touchCount > 0)
                {
                    if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        return;
                    }
                }
                if (Input.GetMouseButtonDown(0))
                {
                    // A second click within the window tosses the ball: a small upward force,
                    // gravity on, and world gravity lowered to -5 for a slower toss. Hit later
                    // restores gravity from grabity.
                    doubleTap++;
                    if (doubleTap == 2)
                    {
                        doubleTap = 0;
                        serveThrow = true;
                        myRD.AddForce(0, 0.35f, 0);
                        myRD.useGravity = true;
                        Physics.gravity = new Vector3(0f, -5f, 0f);
                        return;
                    }  
                }
                // The 0.5 s window runs only after the first click; when it runs out, both
                // counters reset.
                if(doubleTap == 1)
                {
                    doubleTapTime += Time.deltaTime;
                }
                if(doubleTapTime >= 0.5f)
                {
                    doubleTap = 0;
                    doubleTapTime = 0;
                }
            }
        }  
    }

    public void Hit(Vector3 power)
    {
        // A power with any infinite component is dropped before any state changes.
        if (power.x >= float.PositiveInfinity || power.y >= float.PositiveInfinity || power.z >= float.PositiveInfinity||
            power.x <= float.NegativeInfinity || power.y <= float.NegativeInfinity || power.z <= float.NegativeInfinity)
            return;

        if (noHit)
        {
            return;
        }
        // Only the serve hit (before its own-side bounce is recorded) or any training hit starts
        // play. That means restoring gravity, setting Serve and, in a match, calling ServeHit.
        if(!serveBoundCheck || GameControllerBase.Training)
        {
            Physics.gravity = new Vector3(0, grabity, 0);
            if(!myRD.useGravity)
            {
                myRD.useGravity = true;
            }
            gameControllerBase.Serve = true;
            play = true;
            if(!GameControllerBase.Training)
            {
                gameController.ServeHit();
            }
        }
        // Velocity is zeroed and power is added as VelocityChange, so power becomes the new
        // velocity whatever the mass or the earlier motion.
        myRD.velocity = Vector3.zero;
        myRD.AddForce(power, ForceMode.VelocityChange);
        // Recording z and clearing netOver restarts the net-crossing check for this shot.
        hitPosZ = transform.position.z;
        noHit = true;
        netOver = false;
        rallyCount++;
        enemy.IrregularBound = false;

    }

    public void RotateChenge(Vector3 angleCheck)
    {
        // Spin is applied once per shot: noRotate stays true until a valid bounce or StartSet.
        if (noRotate)
            return;
        myRD.angularVelocity = Vector3.zero;
        rotation = new Vector3(angleCheck.z, angleCheck.x , angleCheck.x);
        // A zero angle gets a fixed spin of 17 about x; otherwise the mapped angle is scaled by
        // rotatePower. Both use VelocityChange, so mass plays no part.
        if (rotation == Vector3.zero)
        {
            bollModel.GetComponent<Rigidbody>().AddTorque(new Vector3(17, 0, 0), ForceMode.VelocityChange);
        }
        else
        {
            bollModel.GetComponent<Rigidbody>().AddTorque(rotation * rotatePower, ForceMode.VelocityChange);
        }
        noRotate = true;
    }

    public void TrailSet(bool set,float speed = 0.1f,int gradientNumber = 0)
    {
        trail.enabled = set;
        trail.time = speed;
        // 0 restores the gradient captured in Awake, 1 and 2 the serialized normal and cut
        // gradients; any other number keeps the current colours, though set and speed still apply.
        switch (gradientNumber)
        {
            case 0:
                trail.colorGradient = smashTrail;
                break;
            case 1:
                trail.colorGradient = normalTrail;
                break;
            case 2:
                trail.colorGradient = cutTrail;
                break;
            default:
                break;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Every contact resets the no-contact timer, even after the rally has ended.
        irregular = false;
        irregularCheckTime = 0;
        if (rallyEnd)
            return;
        if (collision.gameObject.tag == "Net")
        {
            netTouch = true;
        }
        // Until serveBoundCheck is set, only a table contact before the net is crossed counts, and
        // it just records the serve's own-side bounce; all other contacts are ignored.
        if (!serveBoundCheck)
        {
            if (collision.gameObject.tag == "Table" && !netOver && !rallyEnd)
            {
                serveBoundCheck = true;
                bounce = true;
            }
            return;
        }
        if (collision.gameObject.tag == "Table")
        {
            //二回バウンドさせない　１回目処理後　２回目バウンド時に弾いているから処理できない 1回目から変更　上に移動
            if (bounce)
                return;

            //サーブ時バウンド時に失速させない処理
            myRD.AddForce(boundCutPower);

            SoundManager.PlaySe(SoundName.Se.SE_Bound.ToString());
            // The condition reduces to !noHit || !netOver. A second bounce with no hit in between,
            // or a bounce before crossing the net, loses the point, and the call is Net if the net
            // was touched.
            if (!noHit || (noHit && !netOver || (!netOver && netTouch)))
            {
                if (!rallyEnd)
                {
                    rallyEnd = true;
                    if (!GameControllerBase.Training)
                    {
                        StartCoroutine(gameController.RallyEnd(false, () =>
                        {
                            judge.gameObject.SetActive(true);
                            var jugle = Judge.BallJugle.TwoBounds;
                            if (netTouch)
                            {
                                jugle = Judge.BallJugle.Net;
                            }
                            judge.JudgeAnim(jugle);
                        }));
                    }
                    else
                    {
                        StartCoroutine(trainingGameController.BallServeSet(StartSet));
                    }
                }
                
            }
            else if (netOver)
            {
                // A valid far-side bounce: the ball may be hit and spun again, and the bound mark
                // is placed at the contact x and z, at y 0.78.
                noHit = false;
                noRotate = false;
                boundMark.transform.position = new Vector3(this.transform.position.x, 0.78f, this.transform.position.z);
                boundMark.gameObject.SetActive(true);
                // Only the first valid bounce after the serve checks for a let. A net touch then
                // replays the point, since RallyEnd is called with true; the point's side is
                // turned over only for a bounce that stands.
                if (!serveEnd)
                {
                    if (netTouch && !rallyEnd)
                    {
                        rallyEnd = true;
                        if (!GameControllerBase.Training)
                        {
                            StartCoroutine(gameController.RallyEnd(true, () =>
                            {
                                judge.gameObject.SetActive(true);
                                judge.JudgeAnim(Judge.BallJugle.Let);
                            }));
                        }
                        else
                        {
                            StartCoroutine(trainingGameController.BallServeSet(StartSet));
                        }
                        
                        return;
                    }
                    else
                    {
                        serveEnd = true;
                    }
                }
                netTouch = false;
                //サーブは打った順番で行う処理にする
                if (!GameControllerBase.Training)
                {
                    // Flips on each valid bounce, so it alternates with every shot that lands.
                    gameController.pointIsPlayer = !gameController.pointIsPlayer;
                }
            }
            // Holds until OnCollisionExit, both blocking a recount of this contact and starting
            // the 0.3 s rest timer in Update.
            bounce = true;
            boundCutPower = Vector3.zero;
        }

    }
    
    void OnCollisionExit(Collision collision)
    {
        irregular = true;
        // Leaving the table clears bounce and its timer, so only an unbroken stay on the table
        // reaches the 0.3 s limit.
        if (collision.gameObject.tag == "Table")
        {
            bounce = false;
            bounceTime = 0;
        }
    }

    public void RotatePowerChenge(float power)
    {
        // rotatePower is static, so this changes the spin scale for every BallMove.
        rotatePower = power;
    }

    public void StartSet()
    {
        // MarkLost lowers alpha from 0.5 by 0.2 every 0.05 s, three steps, then hides the mark and
        // restores alpha 0.5.
        StartCoroutine(boundMark.MarkLost());
        // Blocks the serve tap in Update until serveInterval is set false again.
        gameControllerBase.serveInterval = true;
        if(intervalMove != null)
        {
            StartCoroutine(intervalMove.IntervalStartSet());
        }
        
        irregular = false;
        irregularCheckTime = 0;
        smashCheck = false;
        trail.enabled = false;
        bollModel.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        myRD.angularVelocity = Vector3.zero;
        myRD.velocity = Vector3.zero;
        // With gravity off, the ball hangs at the serve position until the toss or a hit turns it
        // back on.
        myRD.useGravity = false;
        enemy.StartSet();
        if(!GameControllerBase.Training)
        {
            player.StartSet();
            if (gameController != null)
            {
                if (gameController.ServerIsPlayer)
                {
                    // z -1.4 is the player's end and 1.4 the enemy's; Update then keeps x and y on
                    // the server's marker.
                    transform.position = new Vector3(playerServePosition.transform.position.x, playerServePosition.transform.position.y, -1.4f);
                }
                else
                {
                    transform.position = new Vector3(enemyServePosition.transform.position.x, enemyServePosition.transform.position.y, 1.4f);
                }
                serveBoundCheck = false;
                gameController.Serve = false;
            }
        }
        else
        {
            player.StartSet();
            trainingGameController.ballServe = false;
            if (TutorialCheck.ServeTutorial && trainingGameController.menu == TrainingGameController.TrainingMenu.Tutorial)
            {
                transform.position = new Vector3(playerServePosition.transform.position.x, playerServePosition.transform.position.y, -1.4f);
                serveBoundCheck = false;
                trainingGameController.Serve = false;
            }
            else
            {
                transform.position = new Vector3(enemyServePosition.transform.position.x, enemyServePosition.transform.position.y, 1.4f);
                // Outside the serve tutorial, training serves from the enemy with serveBoundCheck
                // and Serve already true, so no own-side serve bounce is required.
                serveBoundCheck = true;
                trainingGameController.Serve = true;
            }
        }
        // hitPosZ 0 makes Update treat the net as crossed until the first hit.
        hitPosZ = 0;
        noRotate = false;
        rotation = Vector3.zero;
        curvePower = 0;

        boundCutPower = Vector3.zero;

        downForce = 0;
        cutForce = 0;

        rallyCount = 0;

        netOver = false;
        netTouch = false;
        serveEnd = false;
        play = false;
        hitIsPlayer = false;
        serveThrow = false;
        rallyEnd = false;
        noHit = false;
        

    }

    public void CurveMultiplication(float number)
    {
        // -1 becomes 0.1, 7 becomes 5, and 2 stays 2.
        if(number <= 0.0f)
        {
            number = 0.1f;
        }
        else if(number >= 5.0f)
        {
            number = 5.0f;
        }
        multiplication = number;
    }
}
