/*
 * Moves the object along a two-point track under arrow-key control. Right heads for maxPosition
 * and Left for minPosition, gliding at speed units per second and stopping at the end. It starts
 * out heading to maxPosition.
 */
using UnityEngine;

public class SideRunning : MonoBehaviour {

    public Vector2 minPosition;
    public Vector2 maxPosition;
    public float speed = 1f;
    public Vector2 targetPosition;
    public bool runningLeft;

    private void Start() {
        targetPosition = maxPosition;
    }

    private void Update() {
        // A key only counts when it reverses the current direction; Right while already going
        // right does nothing.
        if (runningLeft && Input.GetKeyDown(KeyCode.RightArrow)) {
            targetPosition = maxPosition;
            runningLeft = false;
        } else if (!runningLeft && Input.GetKeyDown(KeyCode.LeftArrow)) {
            targetPosition = minPosition;
            runningLeft = true;
        }
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * speed);
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(minPosition, 0.2f);
        Gizmos.DrawSphere(maxPosition, 0.2f);
        Gizmos.DrawLine(minPosition, maxPosition);
    }
}
