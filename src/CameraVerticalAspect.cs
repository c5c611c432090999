/*
 * Fits an orthographic camera's view to a fixed width:height ratio on any screen and lowers the
 * screen resolution when frames run slow. Start caches the camera and its starting size, then
 * scales once; Update rescales only when constantUpdate is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraVerticalAspect : MonoBehaviour
{
    public float width = 16f;
    public float height = 9f;

    private int checkRes = 10;
    private float averageFrames = 0.02f;

    public float oldSize;
    public bool constantUpdate;
    private Camera cam;

    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
        oldSize = cam.orthographicSize;
        AdjustAspect();
    }

    void AdjustAspect()
    {
        float targetAspect = width / height;
        float scaleHeight = (targetAspect / cam.aspect);
        
        // Scales from the cached starting size, not the current one, so repeated calls don't
        // compound. For example, 16:9 on a 4:3 screen gives 1.778 / 1.333 ≈ 1.33, so size 5
        // becomes about 6.67.
        float newSize = scaleHeight * oldSize;
        cam.orthographicSize = newSize;
    }

    void Update()
    {
        if (constantUpdate)
        {
            AdjustAspect();
        }

        // Smoothed frame time: each new frame adds 10% of its delta.
        averageFrames = 0.9f * averageFrames + 0.1f * Time.deltaTime;
        checkRes--;
        if (checkRes <= 0)
        {
            FrameRate();
            checkRes = 15;
        }
    }

    void FrameRate()
    {
        // Above about 1/30 s, resolution drops by 5% per check, stopping below 640 pixels wide.
        if (averageFrames > 0.03333f)
        {
            if (Screen.currentResolution.width < 640)
            {
                return;
            }
            Screen.SetResolution((int)(Screen.currentResolution.width * 0.95f), (int)(Screen.currentResolution.height * 0.95f), true);
        }
    }
}
