using UnityEngine;

/// <summary>
/// The CPU's racket: it serves when the serve is its own, moves to meet the player's shot and
/// hits it back with the shot that its AI chooses.
/// </summary>
public class EnemyRacket : PlayerRacket
{
    /// <summary>
    /// The opponent (an EnemyAI.aiPara index) chosen on the selection screens, and whether one
    /// was chosen.
    /// </summary>
    public static int setNumber;
    public static bool aiNumberSet;

    [Header("----------EnemyRacket----------")]
    [SerializeField] private PlayGameController gameController;   // ゲーム管理コントローラー
    [SerializeField] private PlayerRacket player;                 // プレイヤーのラケット
    [SerializeField] private CameraMove mainCamera;               // カメラコントローラー

    public int AINumber
    {
        get { return aiNumber; }
        set { aiNumber = value; }
    }

    /// <summary>
    /// Set when the ball bounces off a slope: the racket aims again from the ball's new course.
    /// </summary>
    public bool IrregularBound { get; set; }

    protected override Vector3 OpponentPosition
    {
        get { return player.transform.position; }
    }

    void Awake()
    {
        // With no opponent chosen, the world tour goes on with the one just above the player in
        // the ranking.
        if (!aiNumberSet)
        {
            setNumber = Mathf.Min(SaveData.PlayerRankingNumber, EnemyAI.aiPara.Count - 1);
        }
    }

    /// <summary>
    /// The opponent's ranks and racket replace the player's.
    /// </summary>
    protected override void Start()
    {
        ai = GetComponent<EnemyAI>();
        playerAI = true;
        AINumber = setNumber;
        AISet(AINumber);
        OpponentStart(gameController);
    }

    /// <summary>
    /// The AI's ranks and racket replace the player's; the controller given runs the game.
    /// </summary>
    protected void OpponentStart(GameControllerBase controller)
    {
        powerRank = ai.para.power;
        spinRank = ai.para.spin;
        staminaRank = ai.para.stamina;
        controlRank = ai.para.control;
        base.Start();
        gameControllerBase = controller;
        RacketModelManager.Instance.RacketModelSet(ai.para.racketNumber, RacketModel);
    }

    protected override void Update()
    {
        if (gameControllerBase.Pause || GameControllerBase.gameEnd)
        {
            return;
        }

        // Its own serve: forward to the ball, 0.05 a frame.
        if (!gameController.Serve && !gameController.ServerIsPlayer && !gameControllerBase.serveInterval)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.05f);
        }
        // The player's shot is on its way: along the line to where it comes.
        else if (gameController.Serve && gameControllerBase.PlayerShot && !moveGive)
        {
            moveTime += Time.deltaTime * moveSpeed;
            transform.position = new Vector3(Mathf.Lerp(moveFromPos.x, moveToPosX, moveTime), defaultRacketPosition.y, defaultRacketPosition.z);
            RacketRotation(transform.position.x);
        }
    }

    protected override void LateUpdate()
    {
        if (IrregularBound)
        {
            IrregularBound = false;
            AIMoveCheck(ball.GetComponent<Rigidbody>().velocity, ball.transform.position);
        }

        if (BallCollisionCheck())
        {
            Hit();
        }

        // Once the ball has left the racket, the player's racket is told where it goes.
        if (ballHitCheck)
        {
            ballPosCheck = ball.transform.position - ballHitPos;
            if (ballPosCheck.x + ballPosCheck.y + ballPosCheck.z != 0f)
            {
                player.AIMoveCheck(ballPosCheck, ballHitPos);
                ballHitCheck = false;
            }
        }
    }

    /// <summary>
    /// The player's shot, as it leaves the racket: the racket moves to meet it, and the camera
    /// follows it.
    /// </summary>
    public void MoveCheck(Vector3 ballMove, Vector3 hitPos, Vector3 hitPower, int hitNumber)
    {
        AIMoveCheck(ballMove, hitPos);
        mainCamera.MoveCheck(ballMove, hitPos, hitPower, GetAgnle(hitPos + ballMove, hitPos), ball.curvePower != 0);
    }

    /// <summary>
    /// Hits the ball once it has bounced on this side; the shot is not the player's.
    /// </summary>
    protected virtual void Hit()
    {
        if (ball.noHit)
        {
            return;
        }

        PlayerRacketHit(gameController.Serve, () => AIHit(gameController.Serve), playerAI);
        ball.hitIsPlayer = false;
        gameControllerBase.PlayerShot = false;
    }

    /// <summary>
    /// Back to the start for the next point.
    /// </summary>
    public override void StartSet()
    {
        transform.position = startRacketPosition;
        moveFromPos = startRacketPosition;
        moveToPosX = startRacketPosition.x;
        moveTime = 0;
        moveGive = false;
        base.StartSet();
    }
}
