using System.Collections;
using UnityEngine;

/// <summary>
/// The ball's move between points: the server bounces it in hand until the serve.
/// </summary>
public class BallIntervalMove : MonoBehaviour
{
    [SerializeField] private float height = 0.1f;     // 手元でつく高さ
    [SerializeField] private float period = 0.6f;     // 1回つく時間

    private float time;

    /// <summary>
    /// A new point: the bounces start again from the hand.
    /// </summary>
    public IEnumerator IntervalStartSet()
    {
        time = 0;
        yield break;
    }

    /// <summary>
    /// Lifts the ball from where BallMove pins it at the server, along a bounce's arc.
    /// </summary>
    public void Move()
    {
        time += Time.deltaTime;
        float t = (time % period) / period;
        transform.position += new Vector3(0, height * 4f * t * (1f - t), 0);
    }
}
