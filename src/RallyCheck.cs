/*
 * Counts rally shots: TrainingCheck.RallyCount is called once each time
 * GameControllerBase.PlayerShot turns from false to true. countCheck holds the previous state, so
 * a shot flag that stays set over many frames is counted only once.
 */
using UnityEngine;

public class RallyCheck : MonoBehaviour {
    public int maxCount;
    private bool countCheck;
    [SerializeField]
    private TrainingCheck check;
    [SerializeField]
    private GameControllerBase gameControllerBase;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        bool shot = gameControllerBase.PlayerShot;
        if(!countCheck && shot) {
            countCheck = true;
            check.RallyCount();
        }else if(countCheck && !shot) {
            countCheck = false;
        }

    }
}
