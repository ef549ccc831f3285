using UnityEngine;

/// <summary>
/// Scrolls the background left with no wrap or limit, so it drifts off screen over time.
/// </summary>
public class BG : MonoBehaviour
{
    Vector3 vec;
    // Update is called once per frame
    void Update()
    {
        vec = this.transform.position;
        // Step is per frame, not scaled by time, so speed follows frame rate: 60 fps moves 0.6
        // units per second.
        vec.x -= .01f;
        this.transform.position = vec;
    }
}
