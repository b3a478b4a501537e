/*
 * Shows a frame-rate readout on this object's tk2dTextMesh, averaging frames over each
 * quarter-second window.
 */
using UnityEngine;

public class FrameCounter : MonoBehaviour
{
    tk2dTextMesh text;

    int frameCount;
    float dt;
    float fps;
    float updateRate = 4.0f;  // 4 updates per sec.

    void Start()
    {
        text = this.GetComponent<tk2dTextMesh>();
    }

    void Update()
    {

        frameCount++;
        dt += Time.deltaTime;
        if (dt > 1.0f / updateRate)
        {
            fps = frameCount / dt;
            frameCount = 0;
            // Subtracting one window instead of zeroing keeps the leftover time: dt 0.27 leaves
            // 0.02 for the next window.
            dt -= 1.0f / updateRate;
        }
        text.text = "FPS: " + fps + "\nDeltaTime: " + Time.deltaTime + "\nFixedDeltaTime: " + Time.fixedDeltaTime + "\nTargetFPS: " + Application.targetFrameRate;
    }
}
