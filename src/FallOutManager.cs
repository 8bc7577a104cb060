/*
 * Decides which reported ring piece falls and narrows the enemy's aim edges from where pieces
 * fell. Gimmicks the ball leaves are added to a list. timeMax seconds after the first report, one
 * piece from the list is dropped at random and the list is cleared. If the dropped piece lies at
 * world z of -1 or less, its x picks a pair of edge values. These are added to the right and left
 * lists and folded into the enemy's aim sides. While the rally is over, Update wipes all of this
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;

//ギミックを管理するクラス
public class FallOutManager : MonoBehaviour
{
    [SerializeField]
    private BallMove ball;
    [SerializeField]
    private EnemyAI enemy;
    private bool fallCheck;
    private float timeCheck;
    private List<FallOutGimmick> fallOutList = new List<FallOutGimmick>();
    [SerializeField]
    private List<float> fallPosListRight = new List<float>();
    [SerializeField]
    private List<float> fallPosListLeft = new List<float>();
    [SerializeField]
    private float timeMax = 0.2f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // FallCheck does not reset timeCheck, so later reports within the window join the list
        // without delaying the fall.
        if (fallCheck && !ball.rallyEnd)
        {
            timeCheck += Time.deltaTime;
            if (timeCheck >= timeMax)
            {
                fallCheck = false;
                timeCheck = 0;
                Fall();
            }
        }

        // Runs every frame while the rally is over. It clears all remembered hits and drops and
        // sets the enemy aim back to 0.65 on both sides.
        if (ball.rallyEnd)
        {
            fallOutList.Clear();
            fallPosListRight.Clear();
            fallPosListLeft.Clear();
            enemy.AimSidePositionRight = 0.65f;
            enemy.AimSidePositionLeft = 0.65f;
            timeCheck = 0;
            fallCheck = false;
        }
    }

    public void FallCheck(FallOutGimmick gimmick)
    {
        if (ball.rallyEnd)
        {
            return;
        }
        fallOutList.Add(gimmick);
        fallCheck = true;
    }

    private void Fall()
    {
        if (!ball.rallyEnd)
        {
            // The integer Random.Range excludes its upper bound, so the index is within the list.
            // The list is not empty here because fallCheck is only set after an Add.
            int fallCounter = Random.Range(0, fallOutList.Count);
            fallOutList[fallCounter].Fall();

            if (fallOutList[fallCounter].transform.position.z <= -1)
            {
                FallPosCheck(fallOutList[fallCounter].transform.position);
            }
        }
        fallOutList.Clear();
    }

    //落ちるリングの位置を記憶していく
    private void FallPosCheck(Vector3 fallPos)
    {
        // Mirrored bands. For example, x = 0.7 adds 0.35 to the right list and -0.7 to the left
        // list, x = -0.7 adds the reverse, and |x| < 0.3 adds -0.1 to both lists.
        if (fallPos.x >= 0.6f)
        {
            fallPosListRight.Add(0.35f);
            fallPosListLeft.Add(-0.7f);
        }
        else if (fallPos.x >= 0.3f)
        {
            fallPosListRight.Add(0.05f);
            fallPosListLeft.Add(-0.4f);
        }
        else if (fallPos.x <= -0.6f)
        {
            fallPosListRight.Add(-0.7f);
            fallPosListLeft.Add(0.35f);
        }
        else if (fallPos.x <= -0.3f)
        {
            fallPosListRight.Add(-0.4f);
            fallPosListLeft.Add(0.05f);
        }
        else
        {
            fallPosListRight.Add(-0.1f);
            fallPosListLeft.Add(-0.1f);
        }

        // Ascending order, so EdgeCheck walks each list from its largest value to its smallest.
        fallPosListRight.Sort();
        fallPosListLeft.Sort();

        EdgeCheck();
    }

    //見たエッヂを記録していく
    private void EdgeCheck()
    {
        for (int rightCheck = 0; rightCheck < fallPosListRight.Count; rightCheck++)
        {
            int position = fallPosListRight.Count - 1 - rightCheck;
            // Worked example: aim 0.65 and right list [-0.7, 0.35]. Entry 0.35: 0.65 <= 0.70, so
            // the aim becomes 0.35. Entry -0.7: 0.35 <= -0.35 is false, so the aim stays 0.35.
            enemy.AimSidePositionRight = EdgeMathf(enemy.AimSidePositionRight, fallPosListRight[position]);
        }

        for (int leftCheck = 0; leftCheck < fallPosListLeft.Count; leftCheck++)
        {
            int position = fallPosListLeft.Count - 1 - leftCheck;
            enemy.AimSidePositionLeft = EdgeMathf(enemy.AimSidePositionLeft, fallPosListLeft[position]);
        }

        Debug.Log(enemy.AimSidePositionRight + " : " + enemy.AimSidePositionLeft);
    }

    //エッジの閾値を調整
    private float EdgeMathf(float enemyAdge,float checkEdge)
    {
        // A stored edge is adopted only when the current aim is at most 0.35 above it, so the aim
        // can fall by no more than 0.35 per entry.
        if (enemyAdge <= checkEdge + 0.35f)
        {
            enemyAdge = checkEdge;
        }

        return enemyAdge;
    }
}
