/*
 * Patrols between minPosition and maxPosition at speed units per second, turning within 0.2 units
 * of the end it is heading for. runningLeft chooses the first leg, and false heads to maxPosition.
 * With rotateWithDirection, x scale is -1 toward maxPosition and 1 toward minPosition, overwriting
 * any other scale.
 */
using UnityEngine;

public class Traversing : MonoBehaviour {

    public Vector2 minPosition;
    public Vector2 maxPosition;
    public float speed = 1f;
    public Vector2 targetPosition;
    public bool runningLeft;
    public bool rotateWithDirection;

    void Start() {
        if (runningLeft == false) {
            targetPosition = maxPosition;
            if (rotateWithDirection) {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        } else {
            targetPosition = minPosition;
            if (rotateWithDirection) {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    void Update() {
		// Only the endpoint of the current direction is tested, so the object may start outside
		// the segment and still reach it.
		if (runningLeft && Vector3.Distance(transform.position, minPosition) < 0.2f) {
            targetPosition = maxPosition;
            if (rotateWithDirection) {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            runningLeft = false;
        } else if (!runningLeft && Vector3.Distance(transform.position, maxPosition) < 0.2f) {
            targetPosition = minPosition;
            if (rotateWithDirection) {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            runningLeft = true;
        }

        // Moves at most speed times deltaTime per frame, for example 0.04 units at speed 2 and 50
        // fps, and stops exactly on the target.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * speed);
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(minPosition, 0.2f);
        Gizmos.DrawSphere(maxPosition, 0.2f);
        Gizmos.DrawLine(minPosition, maxPosition);
    }
}
