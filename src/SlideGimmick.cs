/*
 * Each frame, sets one of the enemy AI's side aim positions from this object's z. A flag records
 * whether z is positive and changes only on a strict sign change. The matching side gets 0.8 or
 * 0.4.
 */
using UnityEngine;

/// <summary>
/// スライド処理
/// </summary>
public class SlideGimmick : MonoBehaviour
{
    [SerializeField]
    EnemyAI enemy = null;

    bool rightPos;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (transform.position.z > 0 && !rightPos)
        {
            rightPos = true;
        }
        else if (transform.position.z < 0 && rightPos)
        {
            rightPos = false;
        }

        if (rightPos)
        {
            // Within 0.3 of centre, the right value is 0.8; on the left side, 0.8 applies only at
            // a distance of 1 or more.
            if ( Mathf.Abs( transform.position.z) <= 0.3f)
            {
                enemy.AimSidePositionRight = 0.8f;
            }
            else
            {
                enemy.AimSidePositionRight = 0.4f;
            }
        }
        else
        {
            if (Mathf.Abs(transform.position.z) >= 1f)
            {
                enemy.AimSidePositionLeft = 0.8f;
            }
            else
            {
                enemy.AimSidePositionLeft = 0.4f;
            }
        }
    }

}
