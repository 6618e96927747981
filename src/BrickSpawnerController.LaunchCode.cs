using UnityEngine;

public partial class BrickSpawnerController
{
    /// <summary>
    /// Starts an item just below the visible bottom at a random x, with a velocity that throws it
    /// up into view and lets it fall back between the screen's sides. The view is read from
    /// Camera.main, so launches follow the camera up.
    /// </summary>
    void GenerateLaunchCode(out Vector3 pos, out Vector3 velocity)
    {
        var bottomLeft = Camera.main.ViewportToWorldPoint(Vector3.zero);
        var topRight = Camera.main.ViewportToWorldPoint(Vector3.one);
        pos = new Vector3(Random.Range(bottomLeft.x + 0.5f, topRight.x - 0.5f), bottomLeft.y - 0.5f, 0f);
        // The peak is 40% to 90% of the way up the view; rising that far against gravity 9.81
        // takes an upward speed of sqrt(2 * 9.81 * rise).
        var rise = (topRight.y - bottomLeft.y) * Random.Range(0.4f, 0.9f) + 0.5f;
        var up = Mathf.Sqrt(2 * 9.81f * rise);
        // Back at the start height after 2 * up / 9.81 seconds, at another x inside the view.
        var landing = Random.Range(bottomLeft.x + 0.5f, topRight.x - 0.5f);
        velocity = new Vector3((landing - pos.x) * 9.81f / (2 * up), up, 0f);
    }
}
