/*
 * Spawns stars above the area, with x widened by 5 on each side, y raised by 5 and a random Z
 * rotation. Each star gets a random destination in the lower part of the box. The interval shrinks
 * by rateLimiter while above rateMin, and the first star appears on the first frame.
 */
using UnityEngine;

public class StarSpawner : MonoBehaviour {

    public Vector2 min;
    public Vector2 max;
    public GameObject star;

    public float rate;
	public float rateMin;
    public float rateLimiter;

    // Private variables
    private float countdown;

    void Start() {
    }

    void Update() {
        if (countdown > 0) {
            countdown -= Time.deltaTime;
            return;
        }

        if (rate > rateMin) { rate -= rateLimiter; }
        countdown = rate;
        Vector2 pos = new Vector2(Random.Range(min.x - 5, max.x + 5), Random.Range(min.y, max.y) + 5);
        // The int overload gives whole degrees from 0 to 359.
        Quaternion rot = Quaternion.Euler(0, 0, Random.Range(0, 360));
        GameObject go = Instantiate(star, pos, rot);
        StarTraversing starTraversing = go.GetComponent<StarTraversing>();
        // Set right after Instantiate; StarTraversing.Start runs later and copies this into
        // targetPosition. For example, min.y 0 and max.y 10 give y between 0 and 5.
        starTraversing.maxPosition = new Vector2(Random.Range(min.x, max.x), Random.Range(min.y, max.y / 2));
    }

    private void OnDrawGizmosSelected() {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(min, 0.1f);
        Gizmos.DrawSphere(max, 0.1f);
        Gizmos.DrawSphere(new Vector2(min.x, max.y), 0.1f);
        Gizmos.DrawSphere(new Vector2(max.x, min.y), 0.1f);
    }
}
