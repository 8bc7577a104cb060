using UnityEngine;

public class MoveTable : MonoBehaviour
{
    [SerializeField]
    EnemyAI enemy = null;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Only while the table sits at z below -0.7 does the CPU aim follow it, taking a window
        // 0.25 either side of its x; at x = 0.1 that is 0.35 and -0.15.
        if (transform.position.z < -0.7f)
        {
            enemy.AimSidePositionRight = transform.position.x + 0.25f;
            enemy.AimSidePositionLeft = transform.position.x - 0.25f;
        }
    }
}
