/*
 * Shows the average frames per second over each updateInterval, scaled by Time.timeScale. Because
 * timeleft starts at zero, the first frame reports at once from that one frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    float accum = 0f;
    int frames = 0;
    float timeleft;
    float fps;

    [SerializeField]
    Text text;

    [SerializeField]
    float updateInterval = 0.5f;

    void Update()
    {
        timeleft -= Time.deltaTime;

        // Frames with zero deltaTime add nothing, which avoids a divide by zero, but they still
        // count toward the frame total.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++frames;


        if (0 < timeleft)
        {
            return;
        }

        fps = accum / frames;

        timeleft = updateInterval;
        accum = 0.0f;
        frames = 0;


        text.text = "FPS : " + fps.ToString("f2");
    }

}
