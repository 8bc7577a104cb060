/*
 * A breakable training target that sizes itself from the current training level and switches its
 * collider on only while the player's shot flag is set. It shatters when a ball with an active
 * trail enters it. Update copies GameControllerBase.PlayerShot into the collider's enabled state
 * each frame, and makes the collider a trigger only while the player's hit count is zero. The
 * trigger hit plays a sound, releases the child pieces under physics, schedules destruction,
 * clears the shot flag and starts the next-target coroutine on TrainingCheck.
 */
using UnityEngine;

public class BreakObje : MonoBehaviour {
    public TrainingCheck check;
    public TrailRenderer ballTrail;
    private bool collision;
    public PlayerRacket player;
    public GameControllerBase gameControllerBase;
    [SerializeField]
    private float[] levelSize;

    [SerializeField]
    private Vector3[] positions;

    public Vector3[] SetPositions {
        get { return positions; }
    }

    void Start() {
        // levelSize is indexed by TrainingGameController.trainingLevel, so it needs an entry for
        // every level that can be set. For example, level 2 with a two-entry array throws
        // IndexOutOfRangeException.
        float size = levelSize[TrainingGameController.trainingLevel];

        transform.localScale = new Vector3(size, size, size);
    }

    private void Update() {

        bool shot = gameControllerBase.PlayerShot;
        // collision remembers the last state that was applied, so the collider is only touched
        // when PlayerShot changes, not on every frame.
        if(!collision && shot) {
            collision = true;
            gameObject.GetComponent<Collider>().enabled = true;
        } else if(collision && !shot) {
            collision = false;
            gameObject.GetComponent<Collider>().enabled = false;
        }

        if(player.GetHitNumber == 0) {
            gameObject.GetComponent<Collider>().isTrigger = true;
        }else {
            gameObject.GetComponent<Collider>().isTrigger = false;
        }
    }

    void OnTriggerEnter(Collider other) {

        // A ball whose trail is switched off is ignored, so the target breaks only on a hit while
        // the trail is showing.
        if(!ballTrail.enabled) {
            return;
        }


        if (other.tag == "Ball") {

            Breake();
            // Destruction waits TrainingGameController.intervalTime seconds so the released pieces
            // can fall first. Clearing PlayerShot on the next line makes the next Update disable
            // the collider.
            Destroy(gameObject, TrainingGameController.intervalTime);
            gameControllerBase.PlayerShot = false;

            StartCoroutine(check.NextBreakObjeSet());
        }

        
    }

    private void Breake() {

        SoundManager.PlaySe(SoundName.Se.SE_Break.ToString());

        // GetComponentInChildren<Transform> finds this object's own Transform first, and iterating
        // a Transform visits only its direct children.
        Transform clock = GetComponentInChildren<Transform>();

        foreach(Transform t in clock) {
            // The child named Panel is hidden. Every other child is shown, gets its collider
            // enabled and a Rigidbody (mass 0.0001 when one has to be added), and falls under
            // gravity.
            if(t.name == "Panel") {
                t.gameObject.SetActive(false);
                continue;
            }
            t.gameObject.SetActive(true);
            t.GetComponent<Collider>().enabled = true;
            if(t.GetComponent<Rigidbody>() == null) {
                t.gameObject.AddComponent<Rigidbody>();
                t.gameObject.GetComponent<Rigidbody>().mass = 0.0001f;
            }
            t.gameObject.GetComponent<Rigidbody>().useGravity = true;

        }
    }

}
