/*
 * A target zone placed at a random position, with its size and spread taken from the training
 * level. SnipeingSet must be called first, because it supplies the GameControllerBase that Update
 * reads. The collider is enabled once the player has shot while the ball's noHit flag is set, and
 * disabled again when the shot flag clears. A Ball or BoundMark entering it plays a sound, asks
 * TrainingCheck for the next target, destroys this object and clears the shot flag.
 */
using UnityEngine;

public class SnipeingObje : MonoBehaviour {
    public TrainingCheck check;
    public BallMove ball;
    private bool collision;

    bool ballHit;
    [SerializeField]
    private float[] levelSizex;
    [SerializeField]
    private float[] levelSizez;

    private GameControllerBase gameControllerBase;

    private void Update() {

        // With no ball assigned, ballHit stays false, so the collider is never enabled.
        if(ball == null) {
            ballHit = false;
        } else {
            ballHit = ball.noHit;
        }

        bool shot = gameControllerBase.PlayerShot;
        if (!collision && shot && ballHit) {
            collision = true;
            gameObject.GetComponent<Collider>().enabled = true;
        } else if (collision && !shot) {
            collision = false;
            gameObject.GetComponent<Collider>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Ball" || other.tag == "BoundMark") {

            gameObject.GetComponent<Collider>().enabled = false;

            SoundManager.PlaySe(SoundName.Se.SE_AreaBound.ToString());

            check.NextSnipeingObjeSet();

            Destroy(this.gameObject);

            gameControllerBase.PlayerShot = false;
        }

    }
    public void SnipeingSet(GameControllerBase gameControllerBase) {
        this.gameControllerBase = gameControllerBase;
        float x = 0.7f;
        float z = 0.65f;
        // The offsets widen or narrow the random range as the target size differs from a base of
        // 0.7 by 0.65. For example, a level width of 0.5 gives offsetX = (0.7 - 0.5) / 2 = 0.1, so
        // X ranges from -0.46 to 0.46.
        float offsetX = (x - levelSizex[TrainingGameController.trainingLevel]) / 2;
        float offserZ = (z - levelSizez[TrainingGameController.trainingLevel]) / 2;
        float posX = Random.Range(-0.36f - offsetX, 0.36f + offsetX);
        // Z follows the same rule around 0.7 to 1; a level depth of exactly 0.65 leaves that range
        // unchanged.
        float posZ = Random.Range(0.7f - offserZ, 1f + offserZ);
        transform.localScale = new Vector3(levelSizex[TrainingGameController.trainingLevel], 1, levelSizez[TrainingGameController.trainingLevel]);
        transform.position = new Vector3(posX, 0.78f, posZ);
    }
}
