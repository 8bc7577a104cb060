using UnityEngine;

/// <summary>
/// The score board: who serves and how many serves are left.
/// </summary>
public class ScoreBoard : MonoBehaviour
{
    public void ServerLineChenge(bool serverIsPlayer) { }
    public void ServeCountCheck(int serveChengeCount, bool serverIsPlayer) { }
    public void ServeHit(bool serverIsPlayer) { }
}
