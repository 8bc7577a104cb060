/*
 * A breakable target for the spin exercise. It scales itself by training level, keeps its collider
 * on only while GameControllerBase.PlayerShot is set, and breaks when a ball enters its trigger.
 * Breaking hides the Panel child, lets the other children fall as light rigidbodies, destroys the
 * parent object after the interval and starts TrainingCheck.NextSpinCheckSet. Unlike BreakObje, it
 * checks neither a ball trail nor a hit count, and it does not clear the shot flag.
 */
using UnityEngine;

public class SpinBreakObje : MonoBehaviour {
    public TrainingCheck check;
    private bool collision;
    public GameControllerBase gameControllerBase;

    [SerializeField]
    private float[] levelSize;

    void Start() {
        // levelSize needs an entry for every training level that can be reached.
        float size = levelSize[TrainingGameController.trainingLevel];

        transform.localScale = new Vector3(size, size, size);
    }

    private void Update() {

        bool shot = gameControllerBase.PlayerShot;
        if(!collision && shot) {
            collision = true;
            gameObject.GetComponent<Collider>().enabled = true;
        }else if(collision && !shot) {
            collision = false;
            gameObject.GetComponent<Collider>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Ball") {

            Breake();
            // The parent is destroyed rather than this object, so the whole holder with its pieces
            // goes after intervalTime seconds.
            Destroy(transform.parent.gameObject, TrainingGameController.intervalTime);

            StartCoroutine(check.NextSpinCheckSet());
        }

    }

    private void Breake() {

        SoundManager.PlaySe(SoundName.Se.SE_Break.ToString());

        Transform clock = GetComponentInChildren<Transform>();

        // This loop visits only the direct children of this object's own Transform.
        foreach (Transform t in clock) {
            if (t.name == "Panel") {
                t.gameObject.SetActive(false);
                continue;
            }
            t.gameObject.SetActive(true);
            t.GetComponent<Collider>().enabled = true;
            if (t.GetComponent<Rigidbody>() == null) {
                t.gameObject.AddComponent<Rigidbody>();
                t.gameObject.GetComponent<Rigidbody>().mass = 0.0001f;
            }
            t.gameObject.GetComponent<Rigidbody>().useGravity = true;

        }
    }
}
