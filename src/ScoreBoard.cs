using UnityEngine;

/// <summary>
/// The score board's serve marks: which side serves, and how many of its two serves are left.
/// </summary>
public class ScoreBoard : MonoBehaviour
{
    [SerializeField] private GameObject playerServeLine;    // プレイヤーのサーブ表示
    [SerializeField] private GameObject enemyServeLine;     // 相手のサーブ表示
    [SerializeField] private GameObject[] playerServeCounts;    // プレイヤーの残りサーブ数
    [SerializeField] private GameObject[] enemyServeCounts;     // 相手の残りサーブ数

    private int serveLeft;

    public void ServerLineChenge(bool serverIsPlayer)
    {
        playerServeLine.SetActive(serverIsPlayer);
        enemyServeLine.SetActive(!serverIsPlayer);
    }

    /// <summary>
    /// The serves left before the serve changes: two less the serves already made.
    /// </summary>
    public void ServeCountCheck(int serveChengeCount, bool serverIsPlayer)
    {
        serveLeft = 2 - serveChengeCount;
        CountShow(serverIsPlayer);
    }

    /// <summary>
    /// The serve in play is taken off the marks.
    /// </summary>
    public void ServeHit(bool serverIsPlayer)
    {
        serveLeft--;
        CountShow(serverIsPlayer);
    }

    void CountShow(bool serverIsPlayer)
    {
        for (int i = 0; i < playerServeCounts.Length; i++)
        {
            playerServeCounts[i].SetActive(serverIsPlayer && i < serveLeft);
            enemyServeCounts[i].SetActive(!serverIsPlayer && i < serveLeft);
        }
    }
}
