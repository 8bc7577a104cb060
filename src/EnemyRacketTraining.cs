using UnityEngine;

/// <summary>
/// The CPU's racket in training: it serves from the far end once the serve interval is over, aims
/// the spin drill's serves, and in the rally drill and the tutorial returns the player's shots.
/// </summary>
public class EnemyRacketTraining : EnemyRacket
{
    public Transform[] spinAimPositions;

    [SerializeField] private TrainingGameController trainingGameController;   // トレーニング管理コントローラー
    [SerializeField] private TrainingCheck trainingCheck;                     // トレーニングの達成度

    /// <summary>
    /// The AI is there from Awake, so that the tutorial's AISet, made before Start, stands.
    /// </summary>
    void Awake()
    {
        ai = GetComponent<EnemyAI>();
        playerAI = true;
        AISet(AINumber);
    }

    protected override void Start()
    {
        OpponentStart(trainingGameController);
    }

    protected override void Update()
    {
        if (gameControllerBase.Pause || GameControllerBase.gameEnd)
        {
            return;
        }

        // The serve: forward to the ball at the far end, 0.05 a frame.
        if (!trainingGameController.ballServe && !gameControllerBase.serveInterval)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.05f);
        }
        // The player's shot is on its way: along the line to where it comes.
        else if (gameControllerBase.PlayerShot && !moveGive)
        {
            moveTime += Time.deltaTime * moveSpeed;
            transform.position = new Vector3(Mathf.Lerp(moveFromPos.x, moveToPosX, moveTime), defaultRacketPosition.y, defaultRacketPosition.z);
            RacketRotation(transform.position.x);
        }
    }

    /// <summary>
    /// Serves, or returns the player's shot in the rally drill and the tutorial; the spin drill's
    /// serve goes to the aim that the drill chose.
    /// </summary>
    protected override void Hit()
    {
        bool serve = !trainingGameController.ballServe;
        TrainingGameController.TrainingMenu menu = trainingGameController.menu;
        if (ball.noHit || !serve && menu != TrainingGameController.TrainingMenu.Rally && menu != TrainingGameController.TrainingMenu.Tutorial)
        {
            return;
        }

        PlayerRacketHit(true, () =>
        {
            AIHit(true);
            // Straight, and sideways just enough to pass over the aim when the ball reaches its depth.
            if (serve && menu == TrainingGameController.TrainingMenu.Spin)
            {
                Vector3 aim = spinAimPositions[trainingCheck.aimNumber].position;
                float time = (aim.z - ball.transform.position.z) / resultPower.z;
                resultPower = new Vector3((aim.x - ball.transform.position.x) / time, resultPower.y, resultPower.z);
                ball.curvePower = 0;
            }
        }, true);
        trainingGameController.ballServe = true;
        ball.hitIsPlayer = false;
        gameControllerBase.PlayerShot = false;
    }

    /// <summary>
    /// Back to the start for the next ball; the player's shot is over.
    /// </summary>
    public override void StartSet()
    {
        base.StartSet();
        trainingGameController.PlayerShot = false;
    }
}
