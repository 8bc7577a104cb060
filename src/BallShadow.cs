/*
 * Draws a shadow sprite under the ball, at the height where the shadow started. It shrinks as the
 * ball climbs and turns outColor when the ball is beyond the table bounds or at or below shadow
 * height.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour
{
    private SpriteRenderer sprite;

    [SerializeField]
    private BallMove ball;

    Vector3 startPosition = Vector3.zero;

    [SerializeField]
    private float startSize = 0.5f;

    [SerializeField]
    private float sidePosition = 0.65f;
    [SerializeField]
    private float lengthPosition = 1.0f;

    [SerializeField]
    private Color inColor = Color.white;

    [SerializeField]
    private Color outColor = Color.white;

    private void Start()
    {
        startPosition = transform.position;
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(ball.transform.position.x,startPosition.y,ball.transform.position.z);
        // The size drops by the ball's height above the shadow. With startSize 0.5, a height of
        // 0.3 gives 0.2, and a height of 0.6 gives -0.1, which becomes 0.05. A ball below the
        // shadow is capped at startSize.
        float scaleSize = startSize - (ball.transform.position.y - transform.position.y);
        if (scaleSize <= 0)
        {
            scaleSize = 0.05f;
        }
        else if (scaleSize > startSize)
        {
            scaleSize = startSize;
        }

        // Bounds are |x| > sidePosition (0.65) or |z| > lengthPosition (1.0).
        if(Mathf.Abs(transform.position.x) > sidePosition)
        {
            sprite.color = outColor;
        }
        else if(Mathf.Abs(transform.position.z) > lengthPosition || ball.transform.position.y <= transform.position.y)
        {
            sprite.color = outColor;
        }
        else
        {
            sprite.color = inColor;
        }

        transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
    }
}
